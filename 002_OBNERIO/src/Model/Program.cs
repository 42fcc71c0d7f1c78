/*
 * Holds one program's nodes and connections in ID-sorted dictionaries, issues new IDs, and writes
 * or reads the program as XML, loading nodes before connections so the connections can resolve
 * their node IDs. Loading also moves the ID counters past the highest stored IDs and finally runs
 * Update on every connection to push source property values into their targets. A designer is
 * created with the program and can be torn down and rebuilt for every node. ProgramDesigner
 * indexes designer pins by pin type and direction so a dragged pin can be offered compatible pins
 * of other nodes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using RENVOTEC.Crawler.API.Utils;
using RENVOTEC.Crawler.API.Designers;
using RENVOTEC.Crawler.API.Designers.Controls;

namespace RENVOTEC.Crawler.API.Model
{
    public class Program : MarshalByRefObject, IDisposable, IDesigner<Program>
    {
        public Program(Project project)
        {
            Name = "New Program";
            this.project = project;
            // A designer exists from construction; DestroyDesigner clears it and CreateDesigner
            // rebuilds it.
            designer = new ProgramDesigner(this);
        }

        internal Project project;
        internal ProgramDesigner designer;
        /// <summary>
        /// Keyed by node ID; iteration runs in ascending ID, which fixes the order PutXml writes
        /// nodes in.
        /// </summary>
        internal SortedDictionary<int, Node> nodes = new SortedDictionary<int, Node>();
        internal SortedDictionary<int, NodeConnection> connections = new SortedDictionary<int, NodeConnection>();

        string name;
        internal int id = -1;
        DesignerData designerData;

        /// <summary>
        /// Next IDs to hand out; SetXml moves them past the highest loaded IDs.
        /// </summary>
        internal int currentNodeID = 0;
        internal int currentConnID = 0;

        public virtual void Dispose()
        {
            // Node designers are torn down before the nodes themselves are disposed.
            DestroyDesigner();
            foreach (var nd in nodes.Values)
            {
                nd.Dispose();
            }
            nodes.Clear();
        }

        public string Name
        {
            get => name;
            set => name = value;
        }

        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                this.id = value;
            }
        }

        public Project Project
        {
            get
            {
                return project;
            }
        }

        public void Log(string msg, string type = "info")
        {
            // Messages are dropped when the program has no project.
            if (project != null)
                project.Log(msg, type, this);
        }

        public Node FindNodeByID(int nodeID)
        {
            // Returns null for unknown IDs; NodeConnection.CreateFromXml relies on this to drop
            // wires to missing nodes.
            if (nodes.ContainsKey(nodeID))
                return nodes[nodeID];
            else
                return null;
        }

        public void RemoveNodePinPropertyConnections(Node node, string propName)
        {
            foreach (var c in connections.Values)
            {
            }
        }

        public List<NodeConnection> FindConnectionByNode(Node node)
        {
            List<NodeConnection> result = new List<NodeConnection>();
            foreach (var c in connections.Values)
            {
                // The else-if adds a connection once even when its source and target are the same
                // node.
                if (c.source == node)
                {
                    result.Add(c);
                }
                else if (c.target == node)
                {
                    result.Add(c);
                }
            }
            return result;
        }

        /// <summary>
        /// Loads id, name, nodes and connections from a program element. Both the nodes and
        /// connections children must exist and hold only elements, since each child is cast to
        /// XmlElement. Nodes are added here, while CreateFromXml adds each connection to
        /// connections itself; a duplicate ID makes Add throw.
        /// </summary>
        internal void SetXml(XmlElement projEl)
        {
            currentNodeID = 0;
            // The current id is passed as the fallback for the stored one.
            id = Conv.StringToInt(Misc.GetChildElementXml(projEl, "id"), id);
            Name = Misc.GetChildElementXml(projEl, "name");

            XmlElement nodesEl = projEl["nodes"];
            Node nd;
            foreach (XmlElement el in nodesEl.ChildNodes)
            {
                nd = Node.CreteFromXml(this, el);
                if (nd != null)
                {
                    nodes.Add(nd.id, nd);
                    // Example: nodes 0, 3 and 7 leave currentNodeID at 8, so GetNewNodeID
                    // continues after them.
                    if (nd.id >= currentNodeID)
                    {
                        currentNodeID = nd.id + 1;
                    }
                }
            }

            currentConnID = 0;

            XmlElement connsEl = projEl["connections"];
            NodeConnection conn;
            foreach (XmlElement cel in connsEl.ChildNodes)
            {
                conn = NodeConnection.CreateFromXml(this, cel);

                if (conn != null)
                {
                    // Same counter rule for connections; only connections that loaded count.
                    if (conn.id >= currentConnID)
                        currentConnID = conn.id + 1;
                }
            }
            // CreateFromXml drops a wire whose property is gone and registers both ends of the others
            foreach (var conn2 in connections.Values)
            {
                conn2.Update();
            }
        }

        /// <summary>
        /// Serializes to an indented XML string; the writer uses the invariant culture, and
        /// newlines inside text are written as character references so they survive a reload.
        /// </summary>
        public string GetXml()
        {
            var sb = new StringBuilder();
            var writer = new StringWriter(sb, CultureInfo.InvariantCulture);
            var settings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = Encoding.UTF8,
                NewLineHandling = NewLineHandling.Entitize
            };
            var xmlWriter = XmlWriter.Create(writer, settings);

            var xd = new XmlDocument();
            PutXml(xd);
            xd.WriteTo(xmlWriter);

            // Closing flushes the writer into sb before it is read.
            xmlWriter.Close();
            xmlWriter.Dispose();
            writer.Dispose();

            return sb.ToString();
        }

        /// <summary>
        /// Writes a program element: nodes in ascending ID order, then each connection in its own
        /// connection element through the overload that adds no conn wrapper.
        /// </summary>
        internal void PutXml(XmlNode parent)
        {
            XmlElement projEl = Misc.CreateAppendXmlElement(parent, "program", "");
            parent.AppendChild(projEl);
            Misc.CreateAppendXmlElement(projEl, "id", id.ToString());
            Misc.CreateAppendXmlElement(projEl, "name", Name);
            XmlElement nodesEl = Misc.CreateAppendXmlElement(projEl, "nodes", "");
            Node nd;
            foreach (int id in nodes.Keys)
            {
                nd = nodes[id];
                // Keeps each node's id equal to its dictionary key so the connections' src_nid and
                // targ_nid match on reload.
                nd.id = id;
                nd.PutXml(nodesEl);
            }
            XmlElement connsEl = Misc.CreateAppendXmlElement(projEl, "connections", "");
            XmlElement conEl;
            foreach (NodeConnection conn in connections.Values)
            {
                conEl = Misc.CreateAppendXmlElement(connsEl, "connection", "");
                conn.PutXml(conEl);
            }
        }

        /// <summary>
        /// Post-increment: with currentConnID 5 this returns 5 and leaves 6.
        /// </summary>
        public int GetNewConnectionID()
        {
            int currID = currentConnID;
            currentConnID++;
            return currID;
        }

        public int GetNewNodeID()
        {
            int currID = currentNodeID;
            currentNodeID++;
            return currID;
        }

        public ProgramDesigner ProgramDesigner
        {
            get
            {
                return designer;
            }
        }

        public Designer<Program> Designer
        {
            get
            {
                return designer;
            }
        }

        public DesignerData DesignerData
        {
            get => designerData;
            set => designerData = value;
        }

        /// <summary>
        /// Rebuilds the program designer only if it was destroyed, then gives every node a new
        /// designer.
        /// </summary>
        public void CreateDesigner()
        {
            if (designer == null)
                designer = new ProgramDesigner(this);
            foreach (var n in nodes.Values)
            {
                n.CreateDesigner();
            }
        }

        /// <summary>
        /// Designer and ProgramDesigner return null after this until CreateDesigner runs.
        /// </summary>
        public void DestroyDesigner()
        {
            foreach (var n in nodes.Values)
            {
                n.DestroyDesigner();
            }
            designer = null;
        }
    }

    /// <summary>
    /// Designer-side index of node pins, split by direction and grouped by the GUID of each pin's
    /// type, used to find the pins a dragged pin may connect to.
    /// </summary>
    public class ProgramDesigner : Designer<Program>
    {
        internal Program program;
        internal SortedDictionary<Guid, SortedDictionary<int, NodeDesignerPin>> inPins = new SortedDictionary<Guid, SortedDictionary<int, NodeDesignerPin>>();
        internal SortedDictionary<Guid, SortedDictionary<int, NodeDesignerPin>> outPins = new SortedDictionary<Guid, SortedDictionary<int, NodeDesignerPin>>();

        internal int currDPID = 0;
        /// <summary>
        /// Holds the result of the last UpdateAvailableConnPins, which replaces it rather than
        /// merging.
        /// </summary>
        internal Dictionary<int, NodeDesignerPin> availableConnPins = new Dictionary<int, NodeDesignerPin>();

        public ProgramDesigner(Program designObject) : base(designObject)
        {
            program = designObject;
        }

        /// <summary>
        /// Pre-increment, so the first pin ID issued is 1.
        /// </summary>
        public int GetNewDesignerPinID()
        {
            currDPID++;
            return currDPID;
        }

        public void AddInPin(Type pinType, NodeDesignerPin pin)
        {
            if (!inPins.ContainsKey(pinType.GUID))
            {
                inPins.Add(pinType.GUID, new SortedDictionary<int, NodeDesignerPin>());
            }
            // Add throws if a pin with the same ID is already registered for this type.
            inPins[pinType.GUID].Add(pin.id, pin);
        }

        public void AddOutPin(Type pinType, NodeDesignerPin pin)
        {
            if (!outPins.ContainsKey(pinType.GUID))
            {
                outPins.Add(pinType.GUID, new SortedDictionary<int, NodeDesignerPin>());
            }
            outPins[pinType.GUID].Add(pin.id, pin);
        }

        public void AddPin(Type pinType, NodeDesignerPin pin)
        {
            if (pin.isOutput)
            {
                AddOutPin(pinType, pin);
            }
            else
            {
                AddInPin(pinType, pin);
            }
        }

        /// <summary>
        /// Builds a new dictionary of opposite-direction pins whose pin type has the same GUID,
        /// minus the pins on the dragged pin's own node control. Example: dragging an output of
        /// type T offers every registered T input except those of the same node.
        /// </summary>
        public Dictionary<int, NodeDesignerPin> GetAvailablePins(NodeDesignerPin pin)
        {
            var result = new Dictionary<int, NodeDesignerPin>();
            var dc = (NodeDesignerControl)pin.node.designer.control;
            if (pin.isOutput)
            {
                if (inPins.ContainsKey(pin.pinType.GUID))
                {
                    foreach (var kv in inPins[pin.pinType.GUID])
                    {
                        result.Add(kv.Key, kv.Value);
                    }
                }
                foreach (var np in dc.pinsInput)
                {
                    result.Remove(np.id);
                }
            }
            else
            {
                if (outPins.ContainsKey(pin.pinType.GUID))
                {
                    foreach (var kv in outPins[pin.pinType.GUID])
                    {
                        result.Add(kv.Key, kv.Value);
                    }
                }
                foreach (var np in dc.pinsOutput)
                {
                    result.Remove(np.id);
                }
            }
            return result;
        }

        public void UpdateAvailableConnPins(NodeDesignerPin pin)
        {
            availableConnPins = GetAvailablePins(pin);
        }
    }
}
