/*
 * Node of a visual program graph. Each node carries a name, an id, designer bounds and pin states,
 * and keeps two indexes of its property wires: outgoing ones by property name and connection id,
 * and incoming ones with one wire per property. NotifyPropertyChange calls Update on each outgoing
 * wire of a property. The Disconnect methods remove a wire from both ends and from the program's
 * connections. PutXml and CreteFromXml write and rebuild a node's own state, but not its wires.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml;
using RENVOTEC.Crawler.API.Designers;
using RENVOTEC.Crawler.API.Designers.Forms;
using RENVOTEC.Crawler.API.Utils;

namespace RENVOTEC.Crawler.API.Model
{
    /// <summary>
    /// Base of every node type: a node of a program whose property pins are wired to other nodes.
    /// </summary>
    [Serializable]
    public class Node : IDesigner<Node>, IDisposable
    {
        protected internal Program program;
        /// <summary>
        /// The id stays -1 until it is set. CreteFromXml also passes -1 as the fallback when it
        /// reads the saved id.
        /// </summary>
        internal int id = -1;
        string name = "";
        internal string description = "";
        internal string category = "";
        internal bool designerSizing = false;
        internal DesignerData designerData = new DesignerData();

        /// <summary>
        /// The designer, the form and both wire indexes are left out of serialization, so wires
        /// have to be rebuilt for a deserialized node.
        /// </summary>
        [NonSerialized]
        protected internal NodeDesigner designer;
        [NonSerialized]
        protected internal NodeForm nodeForm;
        /// <summary>
        /// The outer key is the output property name and the inner key is the connection id,
        /// because one output can feed many inputs. inPropConns holds at most one wire per input
        /// property.
        /// </summary>
        [NonSerialized]
        protected internal SortedDictionary<string, SortedDictionary<int, NodeConnectionProperty>> outPropConns =
            new SortedDictionary<string, SortedDictionary<int, NodeConnectionProperty>>();
        [NonSerialized]
        protected internal SortedDictionary<string, NodeConnectionProperty> inPropConns =
            new SortedDictionary<string, NodeConnectionProperty>();

        /// <summary>
        /// This constructor sets no program and applies no NodeInfo defaults.
        /// </summary>
        public Node()
        {
        }

        public Node(Program program)
        {
            this.program = program;
            // NodeInfo is read from the concrete type only (inherit false). A subclass without its
            // own attribute keeps an empty name and the default bounds size.
            NodeInfo info = GetType().GetCustomAttribute<NodeInfo>(false);
            if (info != null)
            {
                name = info.Name;
                designerData.bounds.Size = info.defaultSize;
            }
        }

        public virtual void Dispose()
        {
            DestroyDesigner();
            if (nodeForm != null)
                nodeForm.Dispose();
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                // Invalidate repaints the designer so the new name shows at once. With no
                // designer, only the field changes.
                if (designer != null)
                    designer.control.Invalidate();
            }
        }

        [Browsable(false)]
        public object Tag { get; set; }

        [Browsable(false)]
        public Designer<Node> Designer
        {
            get { return designer; }
        }

        [Browsable(false)]
        public DesignerData DesignerData
        {
            get { return designerData; }
            set { designerData = value; }
        }

        public virtual void CreateDesigner()
        {
            designer = new NodeDesigner(this);
        }

        public virtual void DestroyDesigner()
        {
            if (designer == null)
                return;
            var container = designer as NodeContainerDesigner;
            if (container != null)
                container.ContainerControl.DesignerContainer.Controls.Clear(); // the node keeps its own controls
            // Disposing a control also disposes its child controls, so the container was emptied
            // first to keep the node's own controls alive.
            designer.control.Dispose();
            // Clearing the field lets CreateDesigner build a fresh designer, and makes a second
            // call return early.
            designer = null;
        }

        public virtual void OnInputPinConnected(string name)
        {
        }

        public virtual void OnInputPinDisconnected(string name)
        {
        }

        protected internal virtual void OnDesignerBeginSizing()
        {
        }

        protected internal virtual void OnDesignerEndSizing()
        {
        }

        /// <summary>
        /// Pushes the value of the property along every wire that leaves its output pin.
        /// </summary>
        public void NotifyPropertyChange(string propName)
        {
            SortedDictionary<int, NodeConnectionProperty> conns;
            if (outPropConns.TryGetValue(propName, out conns))
            {
                // ToList copies the wires first. An Update that adds or removes a wire of this
                // property then cannot break the loop with a collection-modified exception. A
                // property with no wires does nothing.
                foreach (NodeConnectionProperty conn in conns.Values.ToList())
                    conn.Update();
            }
        }

        public void DisconnectInProperty(string propName)
        {
            NodeConnectionProperty conn;
            // When the input has no wire, nothing happens and OnInputPinDisconnected is not
            // called.
            if (!inPropConns.TryGetValue(propName, out conn))
                return;
            inPropConns.Remove(propName);
            SortedDictionary<int, NodeConnectionProperty> srcConns;
            // The wire is found in the source node's outputs under the source property's name and
            // removed by its connection id.
            if (conn.source.outPropConns.TryGetValue(conn.sourcePropInfo.Name, out srcConns))
                srcConns.Remove(conn.id);
            program.connections.Remove(conn.id);
            OnInputPinDisconnected(propName);
        }

        public void DisconnectOutProperty(string propName)
        {
            SortedDictionary<int, NodeConnectionProperty> conns;
            if (!outPropConns.TryGetValue(propName, out conns))
                return;
            // The whole output entry is removed first, then each wire leaves the program and its
            // target. The target's hook runs only if it still held that input.
            outPropConns.Remove(propName);
            foreach (NodeConnectionProperty conn in conns.Values)
            {
                program.connections.Remove(conn.id);
                string targetName = conn.targetPropInfo.Name;
                if (conn.target.inPropConns.Remove(targetName))
                    conn.target.OnInputPinDisconnected(targetName);
            }
        }

        /// <summary>
        /// Writes the node (type, id, name, bounds, pin states and every [NodeSerializeProperty] property).
        /// </summary>
        public void PutXml(XmlNode parent)
        {
            // For example, a node with id 3 gives a "node" element with a type attribute and, in
            // this order, child elements id (3), name, bounds (x, y, w, h attributes), pin_states
            // and props.
            XmlElement nodeEl = Misc.CreateAppendXmlElement(parent, "node");
            nodeEl.SetAttribute("type", GetType().FullName);
            Misc.CreateAppendXmlElement(nodeEl, "id", id.ToString());
            // The name and the property values are encoded with WebUtility.HtmlEncode here, and
            // CreteFromXml decodes them with HtmlDecode.
            Misc.CreateAppendXmlElement(nodeEl, "name", WebUtility.HtmlEncode(name));
            XmlElement boundsEl = Misc.CreateAppendXmlElement(nodeEl, "bounds");
            boundsEl.SetAttribute("x", designerData.bounds.X.ToString());
            boundsEl.SetAttribute("y", designerData.bounds.Y.ToString());
            boundsEl.SetAttribute("w", designerData.bounds.Width.ToString());
            boundsEl.SetAttribute("h", designerData.bounds.Height.ToString());
            XmlElement pinsEl = Misc.CreateAppendXmlElement(nodeEl, "pin_states");
            foreach (DesignerData.PinState state in designerData.pinStates.Values)
            {
                XmlElement pinEl = Misc.CreateAppendXmlElement(pinsEl, "pin");
                pinEl.SetAttribute("index", state.index.ToString());
                pinEl.SetAttribute("name", state.Name);
                pinEl.SetAttribute("value", state.Value);
            }
            XmlElement propsEl = Misc.CreateAppendXmlElement(nodeEl, "props");
            // Only public properties marked NodeSerializeProperty are written. Each is turned to
            // text by its type's TypeConverter in the invariant culture, so a double 1.5 is
            // written as "1.5" whatever the user's locale.
            foreach (PropertyInfo prop in GetType().GetProperties())
            {
                if (prop.GetCustomAttribute<NodeSerializeProperty>() == null)
                    continue;
                string val = TypeDescriptor.GetConverter(prop.PropertyType).ConvertToInvariantString(prop.GetValue(this));
                Misc.CreateAppendXmlElement(propsEl, "prop", WebUtility.HtmlEncode(val)).SetAttribute("name", prop.Name);
            }
        }

        /// <summary>
        /// Creates a node of the registered type that the element names, as written by PutXml.
        /// </summary>
        public static Node CreteFromXml(Program program, XmlElement nodeEl)
        {
            // When FindNodeInfo gives null, no node is created and null is returned, so callers
            // have to skip it.
            NodeInfo info = PluginManager.Current.FindNodeInfo(nodeEl.GetAttribute("type"));
            if (info == null)
                return null;
            // The type needs a constructor taking a Program. That constructor applies the NodeInfo
            // defaults, which the saved name and bounds then overwrite.
            Node node = (Node)Activator.CreateInstance(info.nodeType, program);
            node.id = Conv.StringToInt(Misc.GetChildElementXml(nodeEl, "id"), -1);
            node.name = WebUtility.HtmlDecode(Misc.GetChildElementXml(nodeEl, "name"));
            // The bounds, pin_states and props elements must all exist. A missing one gives a null
            // element, and reading it throws. Bounds use 0, 0, 150 and 50 as their fallback
            // values.
            XmlElement boundsEl = nodeEl["bounds"];
            node.designerData.bounds = new System.Drawing.Rectangle(Conv.StringToInt(boundsEl.GetAttribute("x"), 0),
                Conv.StringToInt(boundsEl.GetAttribute("y"), 0), Conv.StringToInt(boundsEl.GetAttribute("w"), 150),
                Conv.StringToInt(boundsEl.GetAttribute("h"), 50));
            foreach (XmlElement pinEl in nodeEl["pin_states"].ChildNodes)
            {
                int index = Conv.StringToInt(pinEl.GetAttribute("index"), 0);
                // Assigning by index means a later pin with the same index replaces an earlier one
                // instead of throwing.
                node.designerData.pinStates[index] = new DesignerData.PinState
                {
                    index = index,
                    Name = pinEl.GetAttribute("name"),
                    Value = pinEl.GetAttribute("value")
                };
            }
            // Saved properties that the type no longer has, or that cannot be written, are
            // skipped.
            foreach (XmlElement propEl in nodeEl["props"].ChildNodes)
            {
                PropertyInfo prop = node.GetType().GetProperty(propEl.GetAttribute("name"));
                if (prop != null && prop.CanWrite)
                    prop.SetValue(node, TypeDescriptor.GetConverter(prop.PropertyType)
                        .ConvertFromInvariantString(WebUtility.HtmlDecode(propEl.InnerXml)));
            }
            return node;
        }
    }
}
