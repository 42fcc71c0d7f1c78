/*
 * Node that takes a DOM node on its Element input and republishes three strings about it: the tag
 * name, the inner HTML, and OutterHtml, taken from the parent's inner HTML. Writing Element keeps
 * the value only if it is a GeckoElement; OnElementChange then recomputes all three outputs, and
 * each output raises its own change notification. Any other node type, or null, resets the outputs
 * to empty strings.
 */
using System.ComponentModel;
using RENVOTEC.Crawler.API.Model;
using Skybound.Gecko;

namespace RENVOTEC.Crawler.API.Plugins.Net.Chrome
{
    [NodeInfo("Element", typeof(ChromeElement), Category="Chrome", Description="Element utils control...")]
    [NodeInfo.NodeInfoIcon(typeof(global::RENVOTEC.Crawler.API.Plugins.Properties.Resources), "Element")]
    /// <summary>
    /// Element Node provides functions to manipulate a element of a Document node.
    /// </summary>
    public class ChromeElement : Node
    {
        public ChromeElement(Program program) : base(program) { }

        public override void CreateDesigner()
        {
            base.CreateDesigner();
            designer.Control.BackColor = System.Drawing.Color.Peru;
        }

        GeckoElement element;
        string tagName = "";
        string _innerHtml = "";
        string _outterHtml = "";

        /// <summary>
        /// Runs on every Element write, even when the same element is written again, so the outputs
        /// are re-notified each time.
        /// </summary>
        private void OnElementChange()
        {
            if (element == null) 
            {
                TagName = "";
                InnerHtml = "";
                OutterHtml = "";
            }
            else
            {
                TagName = element.TagName;
                InnerHtml = element.InnerHtml;
                // The parent's InnerHtml contains this element's own markup plus that of its
                // siblings, so OutterHtml covers more than the element itself. An element without
                // a parent falls back to its own InnerHtml, which leaves out the element's own
                // tag.
                if (element.Parent != null)
                {
                    OutterHtml = element.Parent.InnerHtml;
                }
                else
                {
                    OutterHtml = InnerHtml;
                }
            }
            NotifyPropertyChange("ChildNodes");
        }

        [Browsable(false)]
        [NodePropertyPin(NodePinDirection.Input)]
        public GeckoNode Element
        {
            get { return element; }
            set
            {
                if (value is GeckoElement) element = (GeckoElement)value;
                else element = null;
                OnElementChange();
            }
        }

        [NodePropertyPin(NodePinDirection.Output)]
        public string TagName
        {
            get { return tagName; }
            set { tagName = value; NotifyPropertyChange("TagName"); }
        }

        [NodePropertyPin(NodePinDirection.Output)]
        public string OutterHtml
        {
            get { return _outterHtml; }
            set
            {
                _outterHtml = value;
                NotifyPropertyChange("OutterHtml");
            }
        }

        [NodePropertyPin(NodePinDirection.Output)]
        public string InnerHtml
        {
            get { return _innerHtml; }
            set
            {
                _innerHtml = value;
                NotifyPropertyChange("InnerHtml");
            }
        }
    }
}
