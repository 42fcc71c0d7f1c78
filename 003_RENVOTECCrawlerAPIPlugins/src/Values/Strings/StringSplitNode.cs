/*
 * Splits the Value input into the Values output array, treating every character of By as a
 * separate delimiter. Writing either input reruns the split and always raises a change notice for
 * Values.
 */
using System;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Designers.Controls;

namespace RENVOTEC.Crawler.API.Plugins.Values.Strings {
    [NodeInfo("String Split", typeof(StringSplitNode), Category = "Values.Strings")]
    public class StringSplitNode : Node {
        string[] values = { "" };
        string cvalue = "";
        string by = ";";

        public StringSplitNode(Program program)
            : base(program) {

        }

        void Update() {
            // Example: Value "a;b,,c" with By ";," gives {"a","b","","c"}, because adjacent
            // delimiters leave an empty entry. An empty Value or an empty By gives a one-element
            // array holding Value.
            if ((by.Length > 0) && (cvalue.Length > 0)) {
                values = cvalue.Split(by.ToCharArray());
            }
            else {
                values = new string[] { cvalue };
            }
            NotifyPropertyChange("Values"); // was told only when split, so a cleared value never reached the wires
        }

        [NodePropertyPin(NodePinDirection.Input)]
        public string Value {
            get {
                return cvalue;
            }
            set {
                cvalue = value;
                Update();
            }
        }

        [NodePropertyPin(NodePinDirection.Input)]
        public string By {
            get {
                return by;
            }
            set {
                by = value;
                Update();
            }
        }

        [NodePropertyPin(NodePinDirection.Output)]
        public string[] Values {
            get {
                return values;
            }
        }
    }
}
