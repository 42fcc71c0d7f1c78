/*
 * Chrome-category nodes that read from and act on a page loaded in a Gecko browser control.
 * ChromeElementNodeBase turns a GeckoNode input into a typed element plus a hasElement flag, then
 * calls a hook that Get Children and Get Attribute override to recompute their outputs. Selector
 * queries the browser document, or a parent element, by ID or class name whenever any of its
 * inputs or settings changes. Javascript runs a code string in the page when its Execute pin
 * receives true. Output pins publish values by raising NotifyPropertyChange with the property
 * name.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RENVOTEC.Crawler.API.Model;
using Skybound.Gecko;

namespace RENVOTEC.Crawler.API.Plugins.Net.Chrome
{
    public class ChromeElementNodeBase : Node
    {
        /// <summary>
        /// Raw node as written to Element, kept even when it is not an element. element and
        /// hasElement are derived from it and change together in the setter.
        /// </summary>
        protected internal GeckoNode node;
        protected internal GeckoElement element;
        protected internal bool hasElement = false;

        public ChromeElementNodeBase(Program program) : base(program) { }

        public override void CreateDesigner()
        {
            base.CreateDesigner();
            designer.Control.BackColor = System.Drawing.Color.Peru;
        }

        protected virtual void OnElementChanged() { }

        /// <summary>
        /// A Document Node element.
        /// </summary>
        [NodePropertyPin(NodePinDirection.Input)]
        [Browsable(false)]
        public virtual GeckoNode Element
        {
            get { return element; }
            // Order matters: the subclass hook recomputes its outputs first and "Element" is
            // notified afterwards, so listeners of Element already see updated outputs. The getter
            // returns the cast element, so a non-element node that was written in reads back as
            // null.
            set 
            {
                node = value;
                if (node is GeckoElement)
                {
                    element = (GeckoElement)node;
                    hasElement = true;
                }
                else
                {
                    element = null;
                    hasElement = false;
                }
                OnElementChanged();
                NotifyPropertyChange("Element");
            }
        }
    }

    [NodeInfo("Get Children", typeof(ChromeElementGetChildrenNode), Category="Chrome", Description="Access element child nodes...")]
    [NodeInfo.NodeInfoIcon(typeof(global::RENVOTEC.Crawler.API.Plugins.Properties.Resources), "Children")]
    public class ChromeElementGetChildrenNode : ChromeElementNodeBase
    {
        public ChromeElementGetChildrenNode(Program program) : base(program) { }

        /// <summary>
        /// Cached first child, recomputed as a side effect of every read of ChildNodes.
        /// </summary>
        GeckoNode firstElement;

        /// <summary>
        /// Assigning ChildNodes to itself runs the getter, which rebuilds the list and notifies
        /// FirstElement. It then runs the setter, which ignores the value and only notifies
        /// "ChildNodes".
        /// </summary>
        protected override void OnElementChanged()
        {
            base.OnElementChanged();
            ChildNodes = ChildNodes;
        }

        [Browsable(false)]
        [NodePropertyPin(NodePinDirection.Output)]
        public GeckoNode FirstElement
        {
            get { return firstElement; }
            set
            {
                firstElement = value;
                NotifyPropertyChange("FirstElement");
            }
        }

        [Browsable(false)]
        [NodePropertyPin(NodePinDirection.Output)]
        public List<GeckoNode> ChildNodes
        {
            // Builds a new list from element.ChildNodes on each read and updates FirstElement
            // before returning, so every read raises a FirstElement notification. With no element
            // or no children, FirstElement becomes null. The first child is a GeckoNode and need
            // not be an element; it can be a whitespace text node, for example.
            get
            {
                List<GeckoNode> nodes;
                if (element != null) 
                {
                    nodes = element.ChildNodes.ToList();
                }else
                {
                    nodes = new List<GeckoNode>();
                }

                if (nodes.Count > 0) FirstElement = nodes[0];
                else FirstElement = null;
                return nodes;
            }
            // The value is discarded; any assignment only announces that the list should be read
            // again.
            set { NotifyPropertyChange("ChildNodes"); }
        }
    }

    [NodeInfo("Get Attribute", typeof(ChromeElementGetAttribute), Category="Chrome", Description="Get element attribute...")]
    [NodeInfo.NodeInfoIcon(typeof(global::RENVOTEC.Crawler.API.Plugins.Properties.Resources), "ElementAttribute")]
    public class ChromeElementGetAttribute : ChromeElementNodeBase
    {
        public ChromeElementGetAttribute(Program program) : base(program) { }

        /// <summary>
        /// Re-reads the attribute whenever the element or the attribute name changes. With no
        /// element or an empty name, Value becomes "" and GetAttribute is not called.
        /// </summary>
        protected override void OnElementChanged()
        {
            base.OnElementChanged();
            if (hasElement)
            {
                if (attName.Length > 0) Value = element.GetAttribute(attName);
                else Value = "";
            }
            else
            {
                Value = "";
            }
        }

        string attName = "";

        [NodeSerializeProperty]
        [Browsable(true)]
        public string AttributeName
        {
            get { return attName; }
            // Setting the name reruns the lookup immediately, so Value follows the current element
            // without a new Element write.
            set { attName = value; OnElementChanged(); }
        }

        string val = "";
        [NodePropertyPin(NodePinDirection.Output)]
        public string Value
        {
            get { return val; }
            set { val = value; NotifyPropertyChange("Value"); }
        }
    }

    [NodeInfo("Selector", typeof(ChromeElementSelectorNode), Category="Chrome", Description="Select document elements...")]
    [NodeInfo.NodeInfoIcon(typeof(global::RENVOTEC.Crawler.API.Plugins.Properties.Resources), "ElementSelect")]
    public class ChromeElementSelectorNode : Node
    {
        public enum ElementSelectionMode
        {
            ByID, ByClassName, ByTag
        }

        /// <summary>
        /// Browser control whose document is queried. While it is null, OnDoSelect does nothing and
        /// the previous selection stays as it was.
        /// </summary>
        internal Controls.ChromeControl chrome;

        public ChromeElementSelectorNode(Program program) : base(program) { }

        public override void CreateDesigner()
        {
            base.CreateDesigner();
            designer.Control.BackColor = System.Drawing.Color.Peru;
        }

        /// <summary>
        /// Mode, value, browser and parent element are the four inputs. Each of their setters calls
        /// OnDoSelect, so changing any one of them reruns the query.
        /// </summary>
        internal ElementSelectionMode selMode = ElementSelectionMode.ByID;

        [NodeSerializeProperty]
        public ElementSelectionMode SelectionMode
        {
            get { return selMode; }
            set
            {
                selMode = value;
                OnDoSelect();
            }
        }

        internal string selValue = "";

        [NodeSerializeProperty]
        public string Value
        {
            get { return selValue; }
            set
            {
                selValue = value;
                OnDoSelect();
            }
        }

        /// <summary>
        /// The same list instance is cleared and refilled on each selection, so a reference taken
        /// from an earlier read of Elements reflects later selections too.
        /// </summary>
        internal List<GeckoNode> selElements = new List<GeckoNode>();

        [NodePropertyPin(NodePinDirection.Output)]
        [Browsable(false)]
        public GeckoNode FirstElement
        {
            // Derived from selElements on each read rather than stored. The setter ignores its
            // value and only raises the notification.
            get
            {
                if (selElements.Count == 0) return null;
                else return selElements[0];
            }
            set { NotifyPropertyChange("FirstElement"); }
        }

        [NodePropertyPin(NodePinDirection.Output)]
        [Browsable(false)]
        public List<GeckoNode> Elements
        {
            get { return selElements; }
            // OnDoSelect passes selElements itself, so the list instance stays the same. The
            // setter notifies "Elements" and then, through FirstElement = null, "FirstElement",
            // whose getter still returns the list's first entry.
            set
            {
                selElements = value;
                NotifyPropertyChange("Elements");
                FirstElement = null;
            }
        }

        private GeckoElement parentElement = null;

        [Browsable(false)]
        [NodePropertyPin(NodePinDirection.Input)]
        public Controls.ChromeControl Chrome
        {
            get { return chrome; }
            set
            {
                chrome = value;
                OnDoSelect();
            }
        }

        [Browsable(false)]
        [NodePropertyPin(NodePinDirection.Input)]
        public GeckoElement ParentElement
        {
            get { return parentElement; }
            set
            {
                parentElement = value;
                OnDoSelect();
            }
        }

        /// <summary>
        /// ByID searches the whole document, ignores ParentElement and adds at most one element.
        /// ByClassName searches under ParentElement when one is set and otherwise the whole
        /// document; for example, the value "item" with a parent set collects only that parent's
        /// descendants that have the class item.
        /// </summary>
        internal void OnDoSelect()
        {
            if (chrome != null)
            {
                selElements.Clear();
                switch (selMode)
                {
                    case ElementSelectionMode.ByID:
                        GeckoElement ele = chrome.webBrowser.Document.GetElementById(selValue);
                        if (ele != null)
                        {
                            selElements.Add(ele);
                        }
                        break;
                    case ElementSelectionMode.ByClassName:
                        if (parentElement != null)
                        {
                            foreach(GeckoElement element in parentElement.GetElementsByClassName(selValue)){
                                selElements.Add(element);
                            }
                        }
                        else
                        {
                            foreach(GeckoElement element in chrome.webBrowser.Document.GetElementsByClassName(selValue))
                            {
                                selElements.Add(element);
                            }
                        }
                        break;
                }
                // Reassigning the list raises the Elements and FirstElement notifications even
                // when the result is empty or unchanged.
                Elements = selElements;
            }
        }
    }

    [NodeInfo("Javascript", typeof(ChromeJavascriptNode), Category="Chrome", Description="Executes javascript on browser...")]
    [NodeInfo.NodeInfoIcon(typeof(global::RENVOTEC.Crawler.API.Plugins.Properties.Resources), "Javascript")]
    public class ChromeJavascriptNode : Node
    {
        private Controls.ChromeControl chrome;
        private GeckoWebBrowser webBrowser;
        private SimpleObjectForScripting scrObj;

        /// <summary>
        /// True exactly when chrome, webBrowser and scrObj are set; the Chrome setter updates all
        /// four together.
        /// </summary>
        private bool hasBrowser = false;

        internal string code = "";

        public ChromeJavascriptNode(Program program) : base(program) 
        {
            Code = "";
        }

        public override void CreateDesigner()
        {
            base.CreateDesigner();
            designer.Control.BackColor = System.Drawing.Color.Peru;
        }

        /// <summary>
        /// Runs only for non-empty code with a browser attached; otherwise the call does nothing.
        /// </summary>
        private void ExecuteCode(string jsCode)
        {
            if(jsCode.Length > 0){
                if (hasBrowser)
                {
                    scrObj.RunRawJavaScriptOnClient(jsCode, false);
                }
            }
        }

        [Browsable(false)]
        [NodePropertyPin(NodePinDirection.Input)]
        public Controls.ChromeControl Chrome
        {
            get { return chrome; }
            // Connecting a browser caches its web browser and creates a script object from its
            // window, once, in this setter. Disconnecting clears all three fields, and ExecuteCode
            // then stops running code.
            set
            {
                chrome = value;
                if (chrome == null)
                {
                    webBrowser = null;
                    hasBrowser = false;
                    scrObj = null;
                }
                else
                {
                    webBrowser = chrome.webBrowser;
                    hasBrowser = true;
                    scrObj = webBrowser.Window.CreateScriptObject();
                }
            }
        }

        [Category("Javascript")]
        [Designers.Property.CodePropertyDefault("alert('test');")]
        [Editor(typeof(Designers.Property.CodePropertyEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
        [NodePropertyPin(NodePinDirection.Input)]
        public string Code
        {
            // The code is only stored here; nothing runs until Execute receives true.
            get { return code; }
            set { code = value; }
        }

        [Category("Javascript")]
        [NodePropertyPin(NodePinDirection.Input)]
        [Browsable(false)]
        public bool Execute
        {
            get { return false; }
            // Trigger pin: reading it always gives false, and writing true runs the current Code
            // each time. Writing false does nothing, so a source that keeps writing true runs the
            // code once per write.
            set
            {
                if (value == true)
                {
                    ExecuteCode(Code);
                }
            }
        }
    }
}
