/*
 * Replaces every occurrence of Search with Replace in Source. Each write to any of the three
 * inputs recomputes the Result output at once and raises a change notice for it, so the pins can
 * be set in any order.
 */
using System;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Designers.Controls;

namespace RENVOTEC.Crawler.API.Plugins.Values.Strings {
    [NodeInfo("String SplitReplace", typeof(StringReplaceNode), Category = "Values.Strings")]
    public class StringReplaceNode : Node {
        string source = "";
        string search = "";
        string replace = "";
        string result = "";

        public StringReplaceNode(Program program)
            : base(program) {

        }

        /// <summary>
        /// A null Source, or a null or empty Search, passes Source through unchanged. Example:
        /// Source "a-b-c", Search "-" and Replace "+" give "a+b+c". A null Replace removes the
        /// matches.
        /// </summary>
        void Update() {
            result = source == null || String.IsNullOrEmpty(search) ? source : source.Replace(search, replace); // Replace takes no empty search
            NotifyPropertyChange("Result");
        }

        [NodePropertyPin(NodePinDirection.Input)]
        public string Source {
            get {
                return source;
            }
            set {
                source = value;
                Update();
            }
        }

        [NodePropertyPin(NodePinDirection.Input)]
        public string Search {
            get {
                return search;
            }
            set {
                search = value;
                Update();
            }
        }

        [NodePropertyPin(NodePinDirection.Input)]
        public string Replace {
            get {
                return replace;
            }
            set {
                replace = value;
                Update();
            }
        }

        [NodePropertyPin(NodePinDirection.Output)]
        public string Result {
            get {
                return result;
            }
        }
    }
}
