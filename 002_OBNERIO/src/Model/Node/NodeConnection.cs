/*
 * Represents a wire between two nodes of a program: it draws itself as a Bezier curve in the
 * designer, writes and reads itself as XML, and, in the property subclass, copies one node
 * property into another. Loading runs through CreateFromXml, which resolves both node IDs via the
 * program, builds the subclass for the stored type, registers the connection in the program's
 * connections and then calls UpdateNodeReferences so the source and target nodes index it by
 * property name. Draw caches positions and control points between calls, so callers pass
 * updateCurve whenever nodes or scrolling have moved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using RENVOTEC.Crawler.API.Designers.Forms;
using RENVOTEC.Crawler.API.Designers;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Utils;
using System.Xml;

namespace RENVOTEC.Crawler.API.Model
{
    public class NodeConnection
    {
        internal Program program;
        /// <summary>
        /// Stays -1 until an ID is assigned; CreateFromXml rejects a stored -1, and
        /// UpdateNodeReferences keys the source's table by this value.
        /// </summary>
        internal int id = -1;
        public Node source;
        public Node target;
        /// <summary>
        /// Only Draw reads the designer pins, and it needs both set whenever enableDesigner is
        /// true.
        /// </summary>
        public NodeDesignerPin sourceDesignerPin;
        public NodeDesignerPin targetDesignerPin;
        public bool enableDesigner = false;

        /// <summary>
        /// Written to XML as its integer value; CreateFromXml only rebuilds PropertyProperty
        /// connections.
        /// </summary>
        internal NodeConnectionType type = NodeConnectionType.Basic;

        /// <summary>
        /// Handle points are offsets from each curve end to its Bezier control point, so by default
        /// the curve leaves the source 50 px downward and enters the target from 50 px above;
        /// Point.Empty on either one makes Draw derive both from the vertical gap.
        /// </summary>
        internal Point sourceHandlePoint = new Point(0, 50);
        internal Point targetHandlePoint = new Point(0, -50);
        /// <summary>
        /// Areas of the 12 x 12 handle ellipses, moved onto the control points on each Draw while
        /// an end node is selected.
        /// </summary>
        internal Rectangle sourceHandleRect = new Rectangle(0, 0, 12, 12);
        internal Rectangle targetHandleRect = new Rectangle(0, 0, 12, 12);

        /// <summary>
        /// Cached curve ends in canvas coordinates; Point.Empty means not yet computed and forces a
        /// recompute in Draw.
        /// </summary>
        Point sourcePoint = Point.Empty;
        Point targetPoint;
        /// <summary>
        /// Cached control points, recomputed together with the ends or while tsCPoint is still
        /// empty.
        /// </summary>
        Point tsCPoint = Point.Empty;
        Point ttCPoint;

        /// <summary>
        /// Set lazily on the first Draw that recomputes the curve ends; the edit-move check at the
        /// end of Draw reads it.
        /// </summary>
        ProgramDesignerControl progDesCont;

        public NodeConnection(Program program, Node sourceNode, Node targetNode)
        {
            this.program = program;
            this.source = sourceNode;
            this.target = targetNode;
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

        public virtual void Update()
        {
        }

        /// <summary>
        /// Paints the connection as a Bezier curve from the source pin to the target pin, plus a
        /// debug ID label and, in edit-move mode, drag handles. With updateCurve false it reuses
        /// the cached ends and control points, so moving or scrolling nodes needs a call with true;
        /// adjPos is subtracted from the ends on every call.
        /// </summary>
        public void Draw(Graphics g, Pen backPen, Pen forePen, Brush sHandleBrush, Brush tHandleBrush,
            Point adjPos, bool updateCurve = true)
        {
            // Nothing is drawn until a designer enables it, and the pin fields are not touched
            // before this check.
            if (!enableDesigner)
                return;
            var srcDesigner = sourceDesignerPin.node.designer;
            ProgramDesignerControl pd = ((NodeDesigner)srcDesigner).programDesignerControl;

            // Recompute when asked, or on the first draw while sourcePoint is still Empty.
            if (updateCurve | sourcePoint == Point.Empty)
            {
                if (progDesCont == null)
                    progDesCont = ((NodeDesigner)sourceDesignerPin.designerControl.node.designer).programDesignerControl;
                sourcePoint = sourceDesignerPin.pos;
                // Pin positions are relative to their node control, so the control's offset is
                // added; AutoScrollPosition is negative once the panel is scrolled, so subtracting
                // it adds the scroll distance, e.g. Left 40 scrolled by 100 gives 140 plus the pin
                // offset.
                sourcePoint.X += sourceDesignerPin.node.designer.control.Left - pd.programNodesControl.AutoScrollPosition.X;
                sourcePoint.Y += sourceDesignerPin.node.designer.control.Top - pd.programNodesControl.AutoScrollPosition.Y;
                targetPoint = targetDesignerPin.pos;
                targetPoint.X += targetDesignerPin.node.designer.control.Left - pd.programNodesControl.AutoScrollPosition.X;
                targetPoint.Y += targetDesignerPin.node.designer.control.Top - pd.programNodesControl.AutoScrollPosition.Y;

                // Forces the control points below to follow the new ends.
                updateCurve = true;
            }

            Point sp = sourcePoint;
            Point tp = targetPoint;

            // adjPos shifts the cached positions into the caller's drawing space without altering
            // the cache.
            sp.X -= adjPos.X;
            sp.Y -= adjPos.Y;
            tp.X -= adjPos.X;
            tp.Y -= adjPos.Y;

            int yDist;

            // Example: ends at Y 100 and 300 give yDist 100, so the source handle becomes (0, 100)
            // and the target (0, -100) and both bow toward each other; if the source is lower the
            // signs flip. The derived handles stay in the fields and are saved by PutXml.
            if (sourceHandlePoint == Point.Empty || targetHandlePoint == Point.Empty)
            {
                yDist = Math.Abs(sp.Y - tp.Y) / 2;
                if (sp.Y < tp.Y)
                {
                    sourceHandlePoint = new Point(0, yDist);
                    targetHandlePoint = new Point(0, -yDist);
                }
                else
                {
                    sourceHandlePoint = new Point(0, -yDist);
                    targetHandlePoint = new Point(0, yDist);
                }
            }

            // Control points are the ends plus the handle offsets.
            if (updateCurve | tsCPoint == Point.Empty)
            {
                tsCPoint = sp;
                ttCPoint = tp;

                tsCPoint.X += sourceHandlePoint.X;
                tsCPoint.Y += sourceHandlePoint.Y;
                ttCPoint.X += targetHandlePoint.X;
                ttCPoint.Y += targetHandlePoint.Y;
            }

            // Back pen first so the fore pen is painted over it.
            g.DrawBezier(backPen, sp, tsCPoint, ttCPoint, tp);
            g.DrawBezier(forePen, sp, tsCPoint, ttCPoint, tp);

            string s;

            // Debug label: the ID centred horizontally on the curve's midpoint (t = 0.5), drawn
            // black one pixel down-right and then white on top, giving a shadow.
            if (ProjectDesignerControl.EnableDebug)
            {
                s = "ID: " + id.ToString();
                var labelPos = Misc.BezierPoint(0.5f, sp, tsCPoint, ttCPoint, tp);
                var labelSize = g.MeasureString(s, source.designer.control.Font);
                labelPos.X -= labelSize.Width * 0.5f;
                g.DrawString(s, source.designer.control.Font, Brushes.Black, new PointF(labelPos.X + 1, labelPos.Y + 1));
                g.DrawString(s, source.designer.control.Font, Brushes.White, labelPos);
            }

            // Handles appear only in edit-move mode and only when either end node is selected.
            if (progDesCont.editMoveEnabled)
            {
                bool sourceSelected = ((NodeDesignerControl)source.designer.control).isSelected;
                bool targetSelected = ((NodeDesignerControl)target.designer.control).isSelected;

                if (sourceSelected | targetSelected)
                {
                    // The rectangle's top-left corner, not its centre, is placed at the control
                    // point.
                    sourceHandleRect.Location = sp;
                    sourceHandleRect.X += sourceHandlePoint.X;
                    sourceHandleRect.Y += sourceHandlePoint.Y;
                    targetHandleRect.Location = tp;
                    targetHandleRect.X += targetHandlePoint.X;
                    targetHandleRect.Y += targetHandlePoint.Y;

                    g.FillEllipse(tHandleBrush, targetHandleRect);
                    g.FillEllipse(sHandleBrush, sourceHandleRect);

                    g.DrawEllipse(Pens.Black, targetHandleRect);
                    g.DrawEllipse(Pens.DarkBlue, sourceHandleRect);
                }
            }
        }

        /// <summary>
        /// Wraps the fields in a new conn element; Program.PutXml instead calls the other overload
        /// with its own connection element.
        /// </summary>
        public void PutXml(XmlNode parent)
        {
            XmlElement connElement = Misc.CreateAppendXmlElement(parent, "conn", "");
            PutXml(connElement);
        }

        /// <summary>
        /// Writes id, numeric type, both node IDs and the handle offsets as x/y attributes; the
        /// subclass appends its property names, and CreateFromXml reads the same element names
        /// back.
        /// </summary>
        protected internal virtual void PutXml(XmlElement connElement)
        {
            Misc.CreateAppendXmlElement(connElement, "id", id.ToString());
            Misc.CreateAppendXmlElement(connElement, "type", ((int)type).ToString());
            Misc.CreateAppendXmlElement(connElement, "src_nid", source.id.ToString());
            Misc.CreateAppendXmlElement(connElement, "targ_nid", target.id.ToString());
            XmlElement srcHandEl = Misc.CreateAppendXmlElement(connElement, "src_hand", "");
            srcHandEl.SetAttribute("x", sourceHandlePoint.X.ToString());
            srcHandEl.SetAttribute("y", sourceHandlePoint.Y.ToString());
            XmlElement targHandEl = Misc.CreateAppendXmlElement(connElement, "targ_hand", "");
            targHandEl.SetAttribute("x", targetHandlePoint.X.ToString());
            targHandEl.SetAttribute("y", targetHandlePoint.Y.ToString());
        }

        /// <summary>
        /// Rebuilds a connection from XML and registers it; returns null if the ID is missing,
        /// either node ID is not in the program, the type is not PropertyProperty, or a named
        /// property is gone. Nodes must be loaded first, since node IDs are resolved through
        /// FindNodeByID.
        /// </summary>
        public static NodeConnection CreateFromXml(Program prog, XmlElement connEl)
        {
            NodeConnection conn = null;
            int connID = Conv.StringToInt(Misc.GetChildElementXml(connEl, "id"), -1);
            // A missing type parses as 0.
            NodeConnectionType connType = (NodeConnectionType)Conv.StringToInt(Misc.GetChildElementXml(connEl, "type"), 0);
            Node src = prog.FindNodeByID(Conv.StringToInt(Misc.GetChildElementXml(connEl, "src_nid"), -1));
            Node targ = prog.FindNodeByID(Conv.StringToInt(Misc.GetChildElementXml(connEl, "targ_nid"), -1));
            // The non-short-circuit & evaluates all three conditions; any failure leaves conn
            // null.
            if (connID != -1 & src != null & targ != null)
            {
                switch (connType)
                {
                    case NodeConnectionType.PropertyProperty:
                        string pSrcName = Misc.GetChildElementXml(connEl, "src_pname");
                        string pTargName = Misc.GetChildElementXml(connEl, "targ_pname");
                        Point ptSrc = Point.Empty;
                        Point ptTarg = Point.Empty;
                        // A missing handle element leaves Point.Empty, which Draw later replaces
                        // with handles from the vertical gap; a missing y attribute falls back to
                        // 50 for both ends.
                        XmlElement srcHandEl = connEl["src_hand"];
                        if (srcHandEl != null)
                            ptSrc = new Point(Conv.StringToInt(srcHandEl.GetAttribute("x"), 0), Conv.StringToInt(srcHandEl.GetAttribute("y"), 50));
                        XmlElement targHandEl = connEl["targ_hand"];
                        if (targHandEl != null)
                            ptTarg = new Point(Conv.StringToInt(targHandEl.GetAttribute("x"), 0), Conv.StringToInt(targHandEl.GetAttribute("y"), 50));

                        NodeConnectionProperty c = new NodeConnectionProperty(prog,
                           src, targ, src.GetType().GetProperty(pSrcName), targ.GetType().GetProperty(pTargName));
                        if (c.targetPropInfo == null || c.sourcePropInfo == null)
                        {
                            break; // a wire to or from a property that the node no longer has is dropped
                        }
                        else
                        {
                            // Each target property takes one incoming wire: the first loaded wins,
                            // and later ones to the same property are not registered on the
                            // target, though they are still added to the program.
                            if (!c.target.inPropConns.ContainsKey(c.targetPropInfo.Name))
                            {
                                c.target.inPropConns.Add(c.targetPropInfo.Name, c);
                                c.target.OnInputPinConnected(c.targetPropInfo.Name);
                            }
                        }

                        // Stored offsets replace the constructor defaults (0, 50) and (0, -50).
                        c.sourceHandlePoint = ptSrc;
                        c.targetHandlePoint = ptTarg;

                        conn = c;

                        break;
                }
                if (conn != null)
                {
                    // The stored ID is kept so saved node and connection references line up;
                    // SortedDictionary.Add throws if two elements share an ID.
                    conn.id = connID;
                    prog.connections.Add(conn.id, conn);
                    // Must come after the ID assignment, since the source's out-connection table
                    // is keyed by id.
                    conn.UpdateNodeReferences();
                }
            }
            return conn;
        }

        /// <summary>
        /// Base connections keep no per-node index.
        /// </summary>
        public virtual void UpdateNodeReferences()
        {
        }
    }

    /// <summary>
    /// Connection that copies a property value of the source node into a property of the target
    /// node when Update runs.
    /// </summary>
    public class NodeConnectionProperty : NodeConnection
    {
        public PropertyInfo sourcePropInfo;
        public PropertyInfo targetPropInfo;

        public NodeConnectionProperty(Program program, Node sourceNode, Node targetNode, PropertyInfo sourcePropertyInfo, PropertyInfo targetPropertyInfo)
            : base(program, sourceNode, targetNode)
        {
            // Sets the type that PutXml writes, so CreateFromXml rebuilds this subclass.
            type = NodeConnectionType.PropertyProperty;
            sourcePropInfo = sourcePropertyInfo;
            targetPropInfo = targetPropertyInfo;
        }

        /// <summary>
        /// Reads the source property by reflection, writes it to the target property and tells the
        /// target which property changed; Program.SetXml runs this for every connection after
        /// loading. The value passes through as object, so the target property must accept the
        /// source's value type or SetValue throws.
        /// </summary>
        public override void Update()
        {
            base.Update();
            targetPropInfo.SetValue(target, sourcePropInfo.GetValue(source));
            target.NotifyPropertyChange(targetPropInfo.Name);
        }

        protected internal override void PutXml(XmlElement connElement)
        {
            base.PutXml(connElement);
            Misc.CreateAppendXmlElement(connElement, "src_pname", sourcePropInfo.Name);
            Misc.CreateAppendXmlElement(connElement, "targ_pname", targetPropInfo.Name);
        }

        /// <summary>
        /// Indexes this connection on both nodes: the source's outPropConns maps a property name to
        /// its connections sorted by ID, the target's inPropConns maps a property name to one
        /// connection. Indexer assignment and the ContainsKey check make repeat calls harmless, and
        /// a null source property skips both.
        /// </summary>
        public override void UpdateNodeReferences()
        {
            if (sourcePropInfo != null)
            {
                if (!source.outPropConns.ContainsKey(sourcePropInfo.Name))
                {
                    SortedDictionary<int, NodeConnectionProperty> cons = new SortedDictionary<int, NodeConnectionProperty>();
                    source.outPropConns.Add(sourcePropInfo.Name, cons);
                }
                source.outPropConns[sourcePropInfo.Name][id] = this;
                if (targetPropInfo != null)
                {
                    if (!target.inPropConns.ContainsKey(targetPropInfo.Name))
                    {
                        target.inPropConns.Add(targetPropInfo.Name, this);
                        target.OnInputPinConnected(targetPropInfo.Name);
                    }
                }
            }
        }
    }
}
