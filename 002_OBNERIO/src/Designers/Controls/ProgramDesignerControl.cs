/*
 * Runs the visual editor for one Program: a toolbar and popup menu sit above a scrollable
 * ProgramNodesControl canvas, and each node of the program appears on it as a child designer
 * control. The canvas mouse handlers share a small state machine held in fields. A right-drag
 * scrolls the canvas. A left-drag draws a rubber-band selection, pulls a temporary wire from
 * connSourcePin, or, with connection editing on, moves the handle point of a wire. Nodes are added
 * from the popup menu, by a drop from the "nodesTreeList" tree or through the double-click picker;
 * each gets a new id, an entry in program.nodes, a designer and a control on the canvas. Copy puts
 * the selected nodes and the wires among them on the clipboard as XML, and paste renumbers them
 * and shifts them to the paste point. Selection lives in selectedNodes, and its changes end in
 * NodeSelectionChanged, which updates the toolbar buttons and raises SelectionChanged.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Columns;
using RENVOTEC.Crawler.API.Model;
using System.Reflection;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    public class ProgramDesignerControl : UserControl
    {
        /// <summary>
        /// Point of the right-click that opened the popup menu, in canvas client coordinates;
        /// addNodeBarButtonItem_ItemClick places its new node there.
        /// </summary>
        Point popupMenuPoint = new Point();
        /// <summary>
        /// Point of the last button press on the canvas; MouseMove measures the drag delta from it,
        /// and MouseUp compares it with the release point to tell a click from a drag.
        /// </summary>
        Point mouseDownPoint = new Point();
        /// <summary>
        /// Scroll position taken at a right press; it is the base from which a right-drag computes
        /// the new scroll position.
        /// </summary>
        Point mdScrollPos = new Point();
        /// <summary>
        /// AutoScrollPosition recorded after each right-drag step and on right release, so the next
        /// right press continues from where the last pan stopped.
        /// </summary>
        Point prevScrollPos = new Point();

        /// <summary>
        /// Dotted white pen for the rubber-band rectangle; only the Program constructor creates it,
        /// and Dispose releases it.
        /// </summary>
        Pen selPen;

        /// <summary>
        /// Program being edited; it stays null after the parameterless constructor, yet most
        /// handlers dereference it.
        /// </summary>
        internal Program program = null;

        /// <summary>
        /// Current selection in insertion order; DeleteSelection consumes it from the front, and
        /// DoPaste replaces the list object with a new one.
        /// </summary>
        internal List<Node> selectedNodes = new List<Node>();
        /// <summary>
        /// True only between the first left-drag move on empty canvas with nothing selected and the
        /// next mouse-up; selRect then holds the band in canvas client coordinates, always with
        /// non-negative width and height.
        /// </summary>
        bool doRectSelect = false;
        Rectangle selRect = new Rectangle();

        /// <summary>
        /// Pin from which a wire is being dragged; while it is non-null, left-drag moves draw a
        /// temporary wire from it, and the next mouse-up tries to finish a connection and then
        /// clears it.
        /// </summary>
        internal NodeDesignerPin connSourcePin = null;

        /// <summary>
        /// Pin under the cursor that passed the connection type check; MouseMove sets it to null
        /// again when the check fails.
        /// </summary>
        internal NodeDesignerPin connTargetPin = null;

        /// <summary>
        /// Mirrors whether the clipboard holds "pxc_project_data"; CheckClipboardData refreshes it.
        /// pastePoint is the last mouse-up point, or the point of a left press on empty canvas, and
        /// the Paste button pastes there.
        /// </summary>
        public bool pasteAvailable = false;
        Point pastePoint = new Point();

        /// <summary>
        /// Wire whose handle lies under the cursor in edit mode; srcHandOver and targHandOver tell
        /// which of its handles, and mdHandPoint keeps that handle's position at the left press so
        /// a drag can move it by the mouse delta.
        /// </summary>
        internal NodeConnectionProperty hConnOver = null;
        internal bool srcHandOver = false;
        internal bool targHandOver = false;
        Point mdHandPoint = new Point();

        /// <summary>
        /// Follows the "Edit Connections" check item (Ctrl+Y); only while it is true does MouseMove
        /// hit-test and drag wire handles.
        /// </summary>
        public bool editMoveEnabled = false;

        List<NodeDesignerControl> pastedControls = new List<NodeDesignerControl>();
        bool doPaste = false;

        public event EventHandler SelectionChanged;

        /// <summary>
        /// Point of the double-click that opened the node picker; the node picked there is centred
        /// on it.
        /// </summary>
        Point cnPoint = new Point();

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarSubItem addBarSubItem;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem deleteBarButtonItem;
        private DevExpress.XtraBars.BarSubItem popupAddBarSubItem;
        public ProgramNodesControl programNodesControl;
        private DevExpress.XtraBars.BarButtonItem cutBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem copyBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem pasteBarButtonItem;
        private DevExpress.XtraBars.BarCheckItem editEnabledBarCheckItem;
        public NodeTypePickUserControl nodeTypePickUserControl;
        private DevExpress.XtraBars.BarButtonItem debugBarButtonItem;

        /// <summary>
        /// Builds only the child controls. program and selPen stay null and no node designers are
        /// made, so the canvas handlers that use them need the Program constructor.
        /// </summary>
        public ProgramDesignerControl()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.StandardClick, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// Each node's stored bounds are saved before CreateDesigner and written back afterwards,
        /// so the saved layout is kept whatever creating the designer does to them; the control
        /// then takes its location and size from those bounds.
        /// </summary>
        public ProgramDesignerControl(Program program)
        {
            InitializeComponent();
            programNodesControl.program = program;

            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.StandardClick, true);
            this.UpdateStyles();
            selPen = new System.Drawing.Pen(Color.White, 1);
            selPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

            this.program = program;

            foreach (Node n in program.nodes.Values)
            {
                Rectangle nb = n.designerData.bounds;
                n.CreateDesigner();
                ((NodeDesigner)n.designer).programDesignerControl = this;
                programNodesControl.Controls.Add(n.designer.control);
                n.designerData.bounds = nb;
                n.designer.control.Location = n.designerData.bounds.Location;
                n.designer.control.Size = n.designerData.bounds.Size;

            }

            // The preview is updated once every node control is on the canvas, so it reflects the
            // whole program.
            programNodesControl.UpdatePreview();

            // The rubber band is drawn on the overlay control, so its Paint event is hooked here.
            programNodesControl.overlayControl.Paint += new PaintEventHandler(nodesOverlayControl_Paint);
            programNodesControl.Invalidate();
            // Pin designers are updated in a second pass, after every node already has its
            // designer and control on the canvas.
            foreach (Node n in program.nodes.Values)
            {
                if (n.designer.control is NodeDesignerControl)
                {

                    NodeDesignerControl ndc = (NodeDesignerControl)n.designer.control;
                    ndc.UpdatePinDesigners();
                }
            }
        }

        /// <summary>
        /// The scroll reset and program.DestroyDesigner run on both dispose paths, before the pen,
        /// the components container and the base control are released; selPen is set to null so a
        /// second call skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            programNodesControl.AutoScrollPosition = new Point(0, 0);
            if (program != null)
                program.DestroyDesigner();
            if (selPen != null)
            {
                selPen.Dispose();
                selPen = null;
            }
            if (disposing && (components != null)) 
            {
                components.Dispose();
                
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cut and Copy are enabled exactly when something is selected; the clipboard is rechecked
        /// so Paste also follows the current clipboard before listeners are notified.
        /// </summary>
        void OnSelectionChanged()
        {

            cutBarButtonItem.Enabled = selectedNodes.Count > 0;
            copyBarButtonItem.Enabled = cutBarButtonItem.Enabled;
            CheckClipboardData();
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// On top of OnSelectionChanged, it ties the Delete button to a non-empty selection.
        /// </summary>
        public void NodeSelectionChanged()
        {
            deleteBarButtonItem.Enabled = selectedNodes.Count > 0;

            OnSelectionChanged();
        }

        /// <summary>
        /// Does nothing when the selection is empty. With a prompt, No is the default button, and
        /// declining still repaints. Each node is taken from the front of selectedNodes, its
        /// incoming and outgoing property wires are disconnected, its designer is destroyed, and it
        /// leaves the selection, program.nodes and is disposed. The loop ends when selectedNodes is
        /// empty.
        /// </summary>
        void DeleteSelection(bool prompt=true)
        {
            if (selectedNodes.Count > 0)
            {
                bool doDelete = true;
                if(prompt)
                    doDelete=XtraMessageBox.Show("Are you sure you want to delete selected nodes?", "Program", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
                if (doDelete)
                {
                    while (selectedNodes.Count > 0)
                    {
                        Node n = selectedNodes[0];
                        // Keys are copied into a list first, so the loop does not enumerate the
                        // dictionary while the disconnect calls run; enumerating a dictionary that
                        // changes would throw.
                        List<string> keys = n.inPropConns.Keys.ToList<string>();
                        foreach (string key in keys)
                        {
                            n.DisconnectInProperty(key);
                        }
                        keys = n.outPropConns.Keys.ToList<string>();
                        foreach (string key in keys)
                        {
                            n.DisconnectOutProperty(key);
                        }
                        n.DestroyDesigner();
                        selectedNodes.RemoveAt(0);
                        n.program.nodes.Remove(n.id);
                        n.Dispose();
                    }
                    NodeSelectionChanged();
                }
                this.Invalidate(true);

            }
        }

        /// <summary>
        /// Hit-tests p against each node control's Bounds, which are relative to the canvas, so tp
        /// must be in canvas client coordinates. Every node under the point is returned in
        /// program.nodes order, and callers use the first one. The casts throw if a node's designer
        /// is not a NodeDesigner with a NodeDesignerControl.
        /// </summary>
        List<Node> FindNodesAtPoint(Point tp)
        {
            List<Node> pnodes = new List<Node>();

            foreach (Node node in program.nodes.Values)
            {
                NodeDesigner ndesigner = (NodeDesigner)node.designer;
                NodeDesignerControl ndc = (NodeDesignerControl)ndesigner.Control;
                if (ndc.Bounds.Contains(tp))
                {
                    pnodes.Add(node);
                    continue;
                }
            }

            return pnodes;
        }

        /// <summary>
        /// Any overlap is enough: a band (10,10,50,50) catches a node at (55,55) sized 100x40,
        /// because 55 is less than 60 on both axes.
        /// </summary>
        List<Node> FindNodesInRect(Rectangle rect)
        {
            List<Node> pnodes = new List<Node>();

            foreach (Node node in program.nodes.Values)
            {
                NodeDesigner ndesigner = (NodeDesigner)node.designer;
                NodeDesignerControl ndc = (NodeDesignerControl)ndesigner.Control;
                if (rect.IntersectsWith(ndc.Bounds))
                {
                    pnodes.Add(node);
                    continue;
                }
            }

            return pnodes;
        }

        /// <summary>
        /// Empties the selection from the front. Each node with a NodeDesignerControl gets its
        /// selected flag cleared and notified, its cursor set back to Hand and its tooltip hidden.
        /// NodeSelectionChanged is called even when nothing was selected, so SelectionChanged fires
        /// anyway.
        /// </summary>
        public void DeselectAll()
        {
            while (selectedNodes.Count > 0)
            {

                Node n = selectedNodes[0];
                selectedNodes.RemoveAt(0);
                if (n.designer.control is NodeDesignerControl)
                {
                    NodeDesignerControl ndc = (NodeDesignerControl)n.designer.control;
                    ndc.isSelected = false;
                    ndc.OnSelectedChanged();
                    ndc.Cursor = Cursors.Hand;

                    ndc.toolTipController.HideHint();
                }
            }
            
            NodeSelectionChanged();

        }

        /// <summary>
        /// Draws the rubber band only while a rectangle selection is in progress; selRect is
        /// already normalized to a positive size.
        /// </summary>
        private void nodesOverlayControl_Paint(object sender, PaintEventArgs e)
        {
            if (doRectSelect)
            {
                e.Graphics.DrawRectangle(selPen, selRect);
            }
            
        }

        /// <summary>
        /// The node gets an id and an entry in program.nodes before its designer is created, is
        /// placed at the right-click point, and becomes the only selected node.
        /// </summary>
        private void addNodeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {

            Node n = new Node(program);
            n.id = program.GetNewNodeID();
            n.designerData.bounds.Location = popupMenuPoint;
            program.nodes.Add(n.id, n);
            n.CreateDesigner();
            ((NodeDesigner)n.designer).programDesignerControl = this;
            programNodesControl.Controls.Add(n.designer.control);
            DeselectAll();
            selectedNodes.Add(n);
            ((NodeDesignerControl)((NodeDesigner)n.designer).control).isSelected = true;
            ((NodeDesignerControl)((NodeDesigner)n.designer).control).OnSelectedChanged();
            NodeSelectionChanged();
            
        }

        /// <summary>
        /// Ends every drag mode in a fixed order: handle hover is cleared, the paste point and
        /// clipboard state are refreshed, the wires layer that a rectangle selection hid is shown
        /// again, a pending wire is finished, a pending band selection is applied, and right-button
        /// bookkeeping runs last.
        /// </summary>
        private void programNodesControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (hConnOver != null)
            {
                this.Cursor = Cursors.Default;
                hConnOver = null;
                srcHandOver = false;
                targHandOver = false;
            }

            pastePoint = e.Location;
            CheckClipboardData();

            if(program.designer!=null)
                program.designer.availableConnPins.Clear();

            programNodesControl.connsControl.Visible = true;

            // A wire is created only if the release lands on a pin and the last MouseMove type
            // check enabled it, and only between two property pins. The properties are looked up
            // by reflection from the pin names on each node's runtime type.
            if (connSourcePin != null)
            {
                List<Node> pnodes = FindNodesAtPoint(e.Location);
                if (pnodes.Count > 0)
                {
                    Node fnode = pnodes[0];
                    NodeDesignerControl fndc = (NodeDesignerControl)fnode.designer.control;
                    fndc.pinOver = fndc.FindPinAtPoint(new Point(e.X - fndc.Left, e.Y - fndc.Top));
                    if (fndc.pinOver != null)
                    {
                        connTargetPin = fndc.pinOver; 
                        if (programNodesControl.connsControl.tempConnEnabled)
                        {
                            if (connSourcePin.type == NodeDesignerPinType.Property && connTargetPin.type == NodeDesignerPinType.Property)
                            {
                                NodeConnectionProperty nconn = new NodeConnectionProperty(program, connSourcePin.node, connTargetPin.node, connSourcePin.node.GetType().GetProperty(connSourcePin.name), connTargetPin.node.GetType().GetProperty(connTargetPin.name));
                                nconn.sourceDesignerPin = connSourcePin;
                                nconn.targetDesignerPin = connTargetPin;
                                nconn.id = program.GetNewConnectionID();
                                nconn.sourceHandlePoint = programNodesControl.connsControl.srcHandPoint;
                                nconn.targetHandlePoint = programNodesControl.connsControl.targHandPoint;
                                // The output side keeps a sorted map of wires per property name,
                                // keyed by wire id, so one output can feed many inputs.
                                program.connections.Add(nconn.id,nconn);
                                if(!connSourcePin.node.outPropConns.ContainsKey(connSourcePin.name))
                                    connSourcePin.node.outPropConns.Add(connSourcePin.name,new SortedDictionary<int,NodeConnectionProperty>());
                                connSourcePin.node.outPropConns[connSourcePin.name].Add(nconn.id, nconn);
                                // An input holds a single wire per property name, so any existing
                                // one is disconnected before the new wire is added under that
                                // name.
                                connTargetPin.node.DisconnectInProperty(connTargetPin.name);
                                connTargetPin.node.inPropConns.Add(connTargetPin.name, nconn);
                                connTargetPin.node.OnInputPinConnected(connTargetPin.name);
                                nconn.enableDesigner = nconn.sourceDesignerPin!=null && nconn.targetDesignerPin!=null;
                                
                                nconn.Update();


                            }
                        }
                        
                    }
                }
                // Pin state and the temporary wire are cleared whether or not a connection was
                // made.
                connSourcePin = null;
                connTargetPin = null;
                programNodesControl.connsControl.tempVisible = false;
                programNodesControl.connsControl.Invalidate();
            }

            // The band selection replaces the current one: every node intersecting selRect is
            // marked selected, and the overlay is hidden again.
            if (doRectSelect)
            {
                List<Node> pnodes = FindNodesInRect(selRect);
                DeselectAll();
                foreach (Node n in pnodes)
                {
                    selectedNodes.Add(n);
                    ((NodeDesignerControl)((NodeDesigner)n.designer).control).isSelected = true;
                    ((NodeDesignerControl)((NodeDesigner)n.designer).control).OnSelectedChanged();
                }

                doRectSelect = false;

                NodeSelectionChanged(); // also enables Delete for the new selection
                programNodesControl.overlayControl.Visible = false;
                programNodesControl.Invalidate(true);
            }

            // Exact equality is required, so moving even one pixel between right press and release
            // does not open the popup here.
            if (mouseDownPoint == e.Location)
            {
                if (e.Button == MouseButtons.Right)
                {
                    popupMenuPoint = e.Location;
                    popupMenu.ShowPopup(Cursor.Position);
                }
            }

            // The scroll position reached by the pan is stored as the base for the next right
            // press, and the preview hidden during the pan is shown again.
            if (e.Button == MouseButtons.Right)
            {
                prevScrollPos = programNodesControl.AutoScrollPosition;
                programNodesControl.previewVisible = true;
                programNodesControl.Invalidate(true);

            }

            programNodesControl.UpdatePreview();
            this.Invalidate(true);

            
        }

        /// <summary>
        /// Focus goes to the canvas so that its KeyDown handler gets Home and Delete.
        /// </summary>
        private void programNodesControl_MouseDown(object sender, MouseEventArgs e)
        {

            CheckClipboardData();

            programNodesControl.Focus();
            if (e.Button == MouseButtons.Right)
            {
                
                // The pan starts from prevScrollPos, the position the last pan recorded, rather
                // than from a fresh read of AutoScrollPosition.
                mdScrollPos = prevScrollPos;
                mouseDownPoint = e.Location;
                programNodesControl.previewVisible = false;
                programNodesControl.Invalidate();

            }
            if (e.Button == MouseButtons.Left)
            {
                
                mouseDownPoint = e.Location;

                if (hConnOver != null)
                {

                    // When a wire handle is hovered in edit mode, its current position becomes the
                    // base that MouseMove offsets by the drag delta.
                    if (srcHandOver)
                    {
                        mdHandPoint = hConnOver.sourceHandlePoint;
                    }
                    else if (targHandOver)
                    {
                        mdHandPoint = hConnOver.targetHandlePoint;
                    }
                    
                    
                }
                else
                {
                    // A plain left press on canvas without a hovered handle becomes the paste
                    // point, and it clears the selection unless Ctrl, Alt or Shift is held, as
                    // tracked by the static flags on ProjectDesignerControl.
                    pastePoint = e.Location;

                    if (!ProjectDesignerControl.ctrlDown && !ProjectDesignerControl.altDown && !ProjectDesignerControl.shiftDown)
                    {
                        DeselectAll();
                        programNodesControl.Invalidate(true);
                    }
                }

                mouseDownPoint = e.Location;

            }
        }

        /// <summary>
        /// Passes a mouse move on to the canvas handler unchanged, so the caller must give its
        /// coordinates in canvas client space.
        /// </summary>
        public void NodesControlMouseMove(MouseEventArgs e)
        {
            this.programNodesControl_MouseMove(programNodesControl, e);
        }

        /// <summary>
        /// Runs the canvas mouse-up logic and then opens the popup on any right release, whether or
        /// not the mouse moved.
        /// </summary>
        public void NodesControlMouseUp(MouseEventArgs e)
        {
            this.programNodesControl_MouseUp(programNodesControl, e);
            if (e.Button == MouseButtons.Right)
            {
                popupMenu.ShowPopup(Cursor.Position);
            }
        }

        /// <summary>
        /// Only opens the popup on a right press; the canvas press logic is not run.
        /// </summary>
        public void NodesControlMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                popupMenu.ShowPopup(Cursor.Position);
            }
        }

        /// <summary>
        /// The delta is measured from the last press: pressing at (300,300) and moving to (310,295)
        /// gives (10,-5).
        /// </summary>
        private void programNodesControl_MouseMove(object sender, MouseEventArgs e)
        {
            Point mrdelta = new Point(e.X - mouseDownPoint.X,e.Y - mouseDownPoint.Y);

            // The temporary wire is hidden at the start of each move and made visible again below
            // only while a wire is being dragged.
            if (programNodesControl.connsControl.tempVisible)
            {
                programNodesControl.connsControl.tempVisible = false;
            }

            if (editMoveEnabled)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Handle drag: the new handle point is the pressed position plus the delta, so
                    // a handle at (200,120) with a delta of (10,-5) moves to (210,115). Returning
                    // early skips scrolling and selection for that move.
                    if (srcHandOver)
                    {
                        hConnOver.sourceHandlePoint = new Point(mdHandPoint.X + mrdelta.X, mdHandPoint.Y + mrdelta.Y);
                        programNodesControl.connsControl.Invalidate();
                        return;
                    }

                    if (targHandOver)
                    {
                        hConnOver.targetHandlePoint = new Point(mdHandPoint.X + mrdelta.X, mdHandPoint.Y + mrdelta.Y);
                        programNodesControl.connsControl.Invalidate();
                        return;
                    }
                }
            }
            // Hover state is rebuilt on every move; outside edit mode it simply stays cleared.
            hConnOver = null;
            srcHandOver = false;
            targHandOver = false;
            if (editMoveEnabled)
            {
                foreach (Node n in selectedNodes)
                {
                    // AutoScrollPosition is negative when the canvas is scrolled, so subtracting
                    // it converts to content coordinates, where the handle rectangles live;
                    // scrolled 500 right, a mouse x of 40 becomes 540.
                    Point mppoint = new Point(e.X - programNodesControl.AutoScrollPosition.X, e.Y - programNodesControl.AutoScrollPosition.Y);
                    // Only wires attached to currently selected nodes are hit-tested; incoming
                    // wires are checked before outgoing ones.
                    foreach (NodeConnectionProperty nconn in n.inPropConns.Values)
                    {
                        if (nconn.sourceHandleRect.Contains(mppoint))
                        {
                            hConnOver = nconn;
                            srcHandOver = true;
                            break;
                        }
                        if (nconn.targetHandleRect.Contains(mppoint))
                        {
                            hConnOver = nconn;
                            targHandOver = true;
                            break;
                        }
                    }
                    if (!srcHandOver && !targHandOver)
                    {
                        foreach (string outname in n.outPropConns.Keys)
                        {
                            SortedDictionary<int, NodeConnectionProperty> outconns = n.outPropConns[outname];
                            foreach (NodeConnectionProperty nconn in outconns.Values)
                            {
                                if (nconn.sourceHandleRect.Contains(mppoint))
                                {
                                    hConnOver = nconn;
                                    srcHandOver = true;
                                    break;
                                }
                                if (nconn.targetHandleRect.Contains(mppoint))
                                {
                                    hConnOver = nconn;
                                    targHandOver = true;
                                    break;
                                }
                            }
                        }
                    }
                }


                // Over a handle the cursor shows SizeAll and the rest of the move is skipped, so
                // no pan or band starts.
                if (srcHandOver || targHandOver)
                {
                    this.Cursor = Cursors.SizeAll;
                    return;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
            // Panning follows the hand. Setting AutoScrollPosition takes positive offsets, while
            // reading it returns negative ones. With mdScrollPos (-100,-50) and a drag 30 pixels
            // left (mrdelta.X = -30), the new X is 30 + 100 = 130, so the view scrolls further
            // right.
            if (e.Button == MouseButtons.Right)
            {
                
                Point nscroll = new Point(-mrdelta.X - mdScrollPos.X, -mrdelta.Y - mdScrollPos.Y);
                programNodesControl.AutoScrollPosition = nscroll;
                programNodesControl.UpdatePreview();
                prevScrollPos = programNodesControl.AutoScrollPosition;
            }
            else if (e.Button == MouseButtons.Left)
            {
                if (connSourcePin != null)
                {
                    // Pin positions are relative to their node control, so the control's Left and
                    // Top are added to get canvas coordinates.
                    Point srcpos = connSourcePin.pos;
                    Point mp = e.Location;
                    srcpos.X += connSourcePin.node.designer.control.Left;
                    srcpos.Y += connSourcePin.node.designer.control.Top;

                    List<Node> pnodes = FindNodesAtPoint(e.Location);
                    if (pnodes.Count > 0)
                    {
                        Node fnode = pnodes[0];
                        NodeDesignerControl fndc = (NodeDesignerControl)fnode.designer.control;
                        fndc.pinOver = fndc.FindPinAtPoint(new Point(e.X - fndc.Left, e.Y - fndc.Top));
                        if (fndc.pinOver != null)
                        {
                            connTargetPin = fndc.pinOver;
                            bool conntypeok = false;
                            // A wire is accepted only between two different nodes, and only from
                            // an output to an input or the reverse. The target's type must either
                            // accept the source type, or both pins must be property pins whose
                            // types have the same full name.
                            if (connTargetPin.node != connSourcePin.node)
                            {
                                if (connTargetPin.pinType != null)
                                {
                                    if (connTargetPin.pinType.IsAssignableFrom(connSourcePin.pinType))
                                    {
                                        if ((connSourcePin.isOutput && !connTargetPin.isOutput) || (!connSourcePin.isOutput && connTargetPin.isOutput))
                                        {
                                            conntypeok = true;
                                        }
                                    }
                                    else if (connSourcePin.type == NodeDesignerPinType.Property)
                                    {
                                        if (connTargetPin.type == NodeDesignerPinType.Property)
                                        {
                                            if (connSourcePin.pinType.FullName == connTargetPin.pinType.FullName)
                                            {
                                                if ((connSourcePin.isOutput && !connTargetPin.isOutput) || (!connSourcePin.isOutput && connTargetPin.isOutput))
                                                {
                                                    conntypeok = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The label reads like "Property(name, Type)" for each end, joined by
                            // " > " when accepted and " X " when rejected.
                            string sourceInfo = connSourcePin.type+"("+connSourcePin.name+", "+connSourcePin.pinType.Name+")";
                            string targetTypeName = connTargetPin.pinType != null ? connTargetPin.pinType.Name : "";
                            string targetInfo = connTargetPin.type + "(" + connTargetPin.name + ", " + targetTypeName + ")";
                            if (conntypeok)
                            {
                                programNodesControl.connsControl.tempConnEnabled = true;
                                programNodesControl.connsControl.tempConnInfo = sourceInfo+" > "+targetInfo;
                            }
                            else
                            {
                                connTargetPin = null;
                                programNodesControl.connsControl.tempConnEnabled = false;
                                programNodesControl.connsControl.tempConnInfo = sourceInfo + " X " + targetInfo;
                            }
                            
                            // An accepted target snaps the wire's loose end onto that pin;
                            // otherwise the end follows the mouse.
                            if (conntypeok)
                            {
                                mp = connTargetPin.pos;
                                mp.X += connTargetPin.node.designer.control.Left;
                                mp.Y += connTargetPin.node.designer.control.Top;
                            }
                        }
                        else
                        {
                            string sourceInfo = connSourcePin.type + "(" + connSourcePin.name + ", " + connSourcePin.pinType.Name + ")";
                            programNodesControl.connsControl.tempConnInfo = sourceInfo;
                            programNodesControl.connsControl.tempConnEnabled = false;
                        }
         
                    }
                    else
                    {
                        string sourceInfo = connSourcePin.type + "(" + connSourcePin.name + ", " + connSourcePin.pinType.Name + ")";
                        programNodesControl.connsControl.tempConnInfo = sourceInfo;
                        programNodesControl.connsControl.tempConnEnabled = false;

                    }
                    programNodesControl.connsControl.Visible = true;
                    programNodesControl.connsControl.tempSourcePos = srcpos;
                    programNodesControl.connsControl.tempTargetPos = mp;
                    programNodesControl.connsControl.tempVisible = true;
                  
                }
                else
                {
                    // A band selection can only start while nothing is selected; the overlay is
                    // moved to the origin, the wires layer is hidden and the overlay background is
                    // refreshed once at its start.
                    if (selectedNodes.Count == 0)
                    {

                        programNodesControl.overlayControl.Location = new Point();
                        if (!doRectSelect)
                        {

                            selRect = new Rectangle(e.Location, new Size());
                            doRectSelect = true;
                            programNodesControl.connsControl.Visible = false;
                            programNodesControl.overlayControl.Visible = true;
                            programNodesControl.overlayControl.DoOverlayBackUpdate();
                        }
                        // The band is normalized around the press point: pressing at (200,150) and
                        // moving to (120,190) gives a delta of (-80,40), so X becomes 120 with
                        // width 80, and Y stays 150 with height 40.
                        if (doRectSelect)
                        {
                            if (mrdelta.X > 0)
                            {
                                selRect.Width = mrdelta.X;
                            }
                            else
                            {
                                selRect.X = mouseDownPoint.X + mrdelta.X;
                                selRect.Width = -mrdelta.X;
                            }

                            if (mrdelta.Y > 0)
                            {
                                selRect.Height = mrdelta.Y;
                            }
                            else
                            {
                                selRect.Y = mouseDownPoint.Y + mrdelta.Y;
                                selRect.Height = -mrdelta.Y;
                            }

                            programNodesControl.overlayControl.Invalidate();
                        }

                    }
                }

                programNodesControl.connsControl.Invalidate();


	        }
            else if (e.Button == MouseButtons.None)
            {
                // Hovering with no button held hides the tooltip of every node control on each
                // move.
                foreach (Node n in program.nodes.Values)
                {
                    NodeDesignerControl ndc = (NodeDesignerControl)n.designer.control;
                    ndc.toolTipController.HideHint();
                }
            }
        }


        /// <summary>
        /// Acts only when no modifier is held: Home scrolls the canvas back to the origin, and
        /// Delete deletes the selection after asking.
        /// </summary>
        internal void programNodesControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (!ProjectDesignerControl.ctrlDown && !ProjectDesignerControl.altDown && !ProjectDesignerControl.shiftDown)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Home)
                {
                    programNodesControl.AutoScrollPosition = new Point();
                    programNodesControl.Invalidate(true);
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    //delete selected nodes

                    DeleteSelection(true);
                }
            }
        }

        private void deleteBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            DeleteSelection(true);
        }

        /// <summary>
        /// Returns the live list, and DoPaste replaces it with a new list object, so callers should
        /// read the property again instead of keeping the returned reference.
        /// </summary>
        public List<Node> SelectedNodes
        {
            get { return selectedNodes; }
        }

        /// <summary>
        /// A drag is accepted, as a move, only if one of its format names contains "TreeListNode"
        /// and the node comes from a tree list named "nodesTreeList"; anything else gets no drop
        /// effect.
        /// </summary>
        private void programNodesControl_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            bool hasItem = false;
            foreach (string format in e.Data.GetFormats())
            {
                if (format.Contains("TreeListNode"))
                {
                    hasItem = true;
                    break;
                }
            }

            if (hasItem)
            {
                TreeListNode tn = (TreeListNode)e.Data.GetData(typeof(TreeListNode));
                if (tn.TreeList.Name == "nodesTreeList")
                {
                    e.Effect = DragDropEffects.Move;

                    Point mp = programNodesControl.PointToClient(new Point(e.X, e.Y));
                    mp.X += programNodesControl.AutoScrollPosition.X;
                    mp.Y += programNodesControl.AutoScrollPosition.Y;


                }
            }
        }

        /// <summary>
        /// The node type comes from the NodeInfo value in the tree's "NodeInfo" column, and it is
        /// built through a public constructor that takes a Program. GetConstructor returns null
        /// when that constructor is missing, and Invoke then throws.
        /// </summary>
        private void programNodesControl_DragDrop(object sender, DragEventArgs e)
        {
            bool hasItem = false;
            foreach (string format in e.Data.GetFormats())
            {
                if (format.Contains("TreeListNode"))
                {
                    hasItem = true;
                    break;
                }
            }

            if (hasItem)
            {
                TreeListNode tn = (TreeListNode)e.Data.GetData(typeof(TreeListNode));
                if (tn.TreeList.Name == "nodesTreeList")
                {
                    DeselectAll();

                    // Screen coordinates are converted to canvas client coordinates, which is the
                    // space node control locations use.
                    Point mp = programNodesControl.PointToClient(new Point(e.X, e.Y));

                    TreeListColumn ncolumn = tn.TreeList.Columns["NodeInfo"];
                    NodeInfo ninfo = (NodeInfo)tn.GetValue(ncolumn);
                    ConstructorInfo cinfo = ninfo.nodeType.GetConstructor(new Type[] { typeof(Program) });
                    Node n = (Node)cinfo.Invoke(new object[] { program });
                    n.category = ninfo.Category;
                    n.id = program.GetNewNodeID();
                    program.nodes.Add(n.id, n);
                    n.CreateDesigner();
                    n.designerData.bounds.Location = mp;
                    n.designerData.bounds.Size = new Size(ninfo.DefaultWidth, ninfo.DefaultHeight);
                    programNodesControl.Controls.Add(n.designer.control);
                    ((NodeDesigner)n.designer).programDesignerControl = this;

                    NodeDesignerControl ndcontrol = (NodeDesignerControl)n.designer.control;
                    ndcontrol.isSelected = true;
                    ndcontrol.OnSelectedChanged();
                    // Size locks are copied from the node type's NodeInfo onto the new control.
                    ndcontrol.lockSize = ninfo.lockSize;
                    ndcontrol.lockWidth = ninfo.lockWidth;
                    ndcontrol.lockHeight = ninfo.lockHeight;
                    selectedNodes.Clear();
                    selectedNodes.Add(n);
                    NodeSelectionChanged();
                    programNodesControl.Invalidate(true);
                    n.designer.control.Focus();
                }
            }
        }

        /// <summary>
        /// Builds the XML project_data with three parts: bb_data holds the selection's bounding
        /// box, nodes holds each node's PutXml output, and connections holds the wires whose two
        /// ends are both selected. The text goes on the clipboard under the format name
        /// "pxc_project_data".
        /// </summary>
        public void DoCopy()
        {
            System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration xpi = xdoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            xdoc.AppendChild(xpi);
            System.Xml.XmlElement projectDataEl = xdoc.CreateElement("project_data");
            xdoc.AppendChild(projectDataEl);

            // Bounding box of the selection: nodes at (10,20) sized 100x50 and at (200,5) sized
            // 80x40 give min (10,5) and max (280,70). With nothing selected, min stays at
            // int.MaxValue and max at int.MinValue.
            Point bbmin = new Point(int.MaxValue, int.MaxValue);
            Point bbmax = new Point(int.MinValue, int.MinValue);
            foreach (Node n in selectedNodes)
            {
                Rectangle nb = n.designerData.bounds;
                if (nb.X < bbmin.X)
                    bbmin.X = nb.X;
                if (nb.Y < bbmin.Y)
                    bbmin.Y = nb.Y;
                if (nb.Right > bbmax.X)
                    bbmax.X = nb.Right;
                if (nb.Bottom > bbmax.Y)
                    bbmax.Y = nb.Bottom;
            }
            System.Xml.XmlElement xboundsData = xdoc.CreateElement("bb_data");
            projectDataEl.AppendChild(xboundsData);
            xboundsData.SetAttribute("min_x", bbmin.X.ToString());
            xboundsData.SetAttribute("min_y", bbmin.Y.ToString());
            xboundsData.SetAttribute("max_x", bbmax.X.ToString());
            xboundsData.SetAttribute("max_y", bbmax.Y.ToString());

            System.Xml.XmlElement nodesData = xdoc.CreateElement("nodes");
            projectDataEl.AppendChild(nodesData);
            foreach (Node n in selectedNodes)
            {
                n.PutXml(nodesData);
            }

            // A wire between two selected nodes is found from both ends, so wires are keyed by id
            // to store each one once, in id order.
            SortedDictionary<int, NodeConnectionProperty> copyConnections = new SortedDictionary<int, NodeConnectionProperty>();
            //check for connections between selected nodes
            foreach (Node n in selectedNodes)
            {
                foreach (NodeConnectionProperty nconn in n.inPropConns.Values)
                {
                    if (selectedNodes.Contains(nconn.source))
                    {
                        if (!copyConnections.ContainsKey(nconn.id))
                        {
                            copyConnections.Add(nconn.id, nconn);
                            continue;
                        }
                    }
                }
                foreach (string outname in n.outPropConns.Keys)
                {
                    SortedDictionary<int, NodeConnectionProperty> outconns = n.outPropConns[outname];
                    foreach (NodeConnectionProperty nconn in outconns.Values)
                    {
                        if (selectedNodes.Contains(nconn.target))
                        {
                            if (!copyConnections.ContainsKey(nconn.id))
                            {
                                copyConnections.Add(nconn.id, nconn);
                                continue;
                            }
                        }
                    }
                }
            }

            //append to xml document
            System.Xml.XmlElement conns = xdoc.CreateElement("connections");
            projectDataEl.AppendChild(conns);
            foreach (int nck in copyConnections.Keys)
            {
                NodeConnectionProperty nconn = copyConnections[nck];
                System.Xml.XmlElement cn = Utils.Misc.CreateAppendXmlElement(conns, "connection", "");
                nconn.PutXml(cn);
                conns.AppendChild(cn);
            }

            //put on clipboard
            Clipboard.SetData("pxc_project_data", Utils.Misc.XmlDocumentToString(xdoc));

            // Only the flag is set here; the Paste button follows on the next CheckClipboardData
            // call.
            pasteAvailable = true;

            


        }

        /// <summary>
        /// Does nothing unless the clipboard holds "pxc_project_data". Otherwise it clears the
        /// selection, recreates the nodes with new ids at pastePos, recreates the wires among them
        /// with new ids and node references, and selects the pasted nodes.
        /// </summary>
        public void DoPaste(Point pastePos)
        {
            CheckClipboardData();
            if (pasteAvailable)
            {
                DeselectAll();

                string str = Clipboard.GetData("pxc_project_data").ToString();
                System.Xml.XmlDocument xdoc = Utils.Misc.XmlDocumentFromXmlString(str);
                System.Xml.XmlElement projectDataEl = xdoc["project_data"];
                //get bounds
                System.Xml.XmlElement boundsData = projectDataEl["bb_data"];
                Point bbmin = new Point(Utils.Conv.StringToInt(boundsData.GetAttribute("min_x"), 0), Utils.Conv.StringToInt(boundsData.GetAttribute("min_y"), 0));
                Point bbmax = new Point(Utils.Conv.StringToInt(boundsData.GetAttribute("max_x"), 0), Utils.Conv.StringToInt(boundsData.GetAttribute("max_y"), 0));
                Rectangle bbbounds = new Rectangle(bbmin, new Size(bbmax.X-bbmin.X,bbmax.Y-bbmin.Y));
                //add nodes
                System.Xml.XmlElement nodesData = projectDataEl["nodes"];
                SortedDictionary<int, Node> newNodes = new SortedDictionary<int, Node>();
                SortedDictionary<int, int> nidTranslations = new SortedDictionary<int, int>();

                pastedControls.Clear();

                foreach (System.Xml.XmlElement nodeElement in nodesData.ChildNodes)
                {
                    // The copied id is kept in Tag while a fresh id is assigned, and
                    // nidTranslations maps old id to new. Bounds move by paste point minus box
                    // minimum: with min (10,5) and paste at (300,300), a node at (200,5) lands at
                    // (490,300).
                    Node n = Node.CreteFromXml(program, nodeElement);
                    n.Tag = n.id;
                    n.id = program.GetNewNodeID();
                    n.designerData.bounds.X -= bbbounds.X;
                    n.designerData.bounds.Y -= bbbounds.Y;
                    n.designerData.bounds.X += pastePos.X;
                    n.designerData.bounds.Y += pastePos.Y;

                    newNodes.Add(n.id, n);
                    nidTranslations.Add((int)n.Tag, n.id);
                }

                // Nodes enter program.nodes in new-id order and get their designers and pins
                // before any wire is rebuilt; each is marked selected.
                foreach (int nid in newNodes.Keys)
                {
                    Node n = newNodes[nid];
                    program.nodes.Add(nid, n);
                    n.CreateDesigner();
                    NodeDesigner ndesigner = (NodeDesigner)n.designer;
                    ndesigner.programDesignerControl = this;
                    programNodesControl.Controls.Add(n.designer.control);
                    pastedControls.Add((NodeDesignerControl)n.designer.control);
                    NodeDesignerControl ndc = (NodeDesignerControl)ndesigner.Control;
                    ndc.useAntiAlias = false;
                    ndc.RefreshPins();
                    ndc.UpdatePinDesigners();
                    ndc.isSelected = true;
                }

                // The selection becomes a new list of the pasted nodes.
                selectedNodes = newNodes.Values.ToList();

                //add connections
                SortedDictionary<int, NodeConnection> newConnections = new SortedDictionary<int, NodeConnection>();

                System.Xml.XmlElement connectionsData = projectDataEl["connections"];
                // Each wire's node ids are rewritten through nidTranslations and it gets a new
                // connection id. A node id missing from the map throws KeyNotFoundException;
                // DoCopy writes only wires whose two ends were copied. Null results from
                // CreateFromXml are skipped.
                foreach (System.Xml.XmlElement nconn in connectionsData.ChildNodes)
                {
                    int src_nid = Utils.Conv.StringToInt(Utils.Misc.GetChildElementXml(nconn, "src_nid"), -1);
                    int targ_nid = Utils.Conv.StringToInt(Utils.Misc.GetChildElementXml(nconn, "targ_nid"), -1);

                    nconn["src_nid"].InnerText = nidTranslations[src_nid].ToString();
                    nconn["targ_nid"].InnerText = nidTranslations[targ_nid].ToString();
                    nconn["id"].InnerText = program.GetNewConnectionID().ToString();
                    NodeConnection nc = NodeConnection.CreateFromXml(program, nconn);
                    if (nc != null)
                    {
                        newConnections.Add(nc.id, nc);
                    }
                }

                // CreateFromXml drops a wire whose property is gone and registers both ends of the others
                foreach (NodeConnection nc in newConnections.Values)
                {
                    nc.Update();
                }

                // Pins are refreshed again after the wires exist.
                foreach (Node en in newNodes.Values)
                {
                    ((NodeDesignerControl)en.designer.control).RefreshPins();
                }

                
                
                
                NodeSelectionChanged(); // also enables Delete for the new selection

                this.Invalidate(true);
            }
        }

        /// <summary>
        /// Reads the clipboard on every call; mouse down and up, selection changes and DoPaste all
        /// call it.
        /// </summary>
        public void CheckClipboardData()
        {

            pasteAvailable = Clipboard.ContainsData("pxc_project_data");

            pasteBarButtonItem.Enabled = pasteAvailable;
        }


        private void copyBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DoCopy();
        }

        private void pasteBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DoPaste(pastePoint);
        }

        /// <summary>
        /// Cut copies and then deletes without the confirmation prompt.
        /// </summary>
        private void cutBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DoCopy();
            DeleteSelection(false);
        }

        /// <summary>
        /// Switches wire-handle editing on or off and repaints so the change shows at once.
        /// </summary>
        private void editEnabledBarCheckItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            editMoveEnabled = editEnabledBarCheckItem.Checked;
            this.Invalidate(true);
        }

        private void nodeTypePickUserControl_DoHide(object sender, EventArgs e)
        {
            nodeTypePickUserControl.Visible = false;
        }

        /// <summary>
        /// The picker is centred on the double-click and then pushed back inside: with a width of
        /// 311, a click at x=100 gives left -55, which is clamped to 0. The right edge is checked
        /// against this control's width and the bottom edge against the canvas height.
        /// </summary>
        private void programNodesControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (e.Clicks >= 2)
                {
                    //show node pick
                    cnPoint = e.Location;
                    nodeTypePickUserControl.Reset();
                    nodeTypePickUserControl.Location = new Point(e.X - nodeTypePickUserControl.Width / 2, e.Y - nodeTypePickUserControl.Height / 2);
                    if (nodeTypePickUserControl.Left < 0) nodeTypePickUserControl.Left = 0;
                    if (nodeTypePickUserControl.Top < 0) nodeTypePickUserControl.Top = 0;
                    if (nodeTypePickUserControl.Right > this.Width) nodeTypePickUserControl.Left = this.Width - nodeTypePickUserControl.Width;
                    if (nodeTypePickUserControl.Bottom > programNodesControl.Height) nodeTypePickUserControl.Top = programNodesControl.Height - nodeTypePickUserControl.Height;
                    nodeTypePickUserControl.Visible = true;
                    nodeTypePickUserControl.filterTextEdit.Focus();
                }
            }
                
        }

        /// <summary>
        /// The new node is centred on the double-click point and clamped to non-negative
        /// coordinates: a click at (400,300) with a default size of 160x80 places it at (320,260).
        /// It is marked selected before DeselectAll runs, but it is not yet in selectedNodes, so
        /// DeselectAll leaves its mark alone.
        /// </summary>
        private void nodeTypePickUserControl_DoNodeSelect(object sender, EventArgs e)
        {
            nodeTypePickUserControl.Visible = false;
            NodeInfo ninfo = nodeTypePickUserControl.SelectedNodeType;
            if (ninfo != null)
            {
                ConstructorInfo cinfo = ninfo.nodeType.GetConstructor(new Type[] { typeof(Program) });
                Node n = (Node)cinfo.Invoke(new object[] { program });
                n.category = ninfo.Category;
                n.id = program.GetNewNodeID();
                program.nodes.Add(n.id, n);
                n.CreateDesigner();
                Point mp = cnPoint;
                cnPoint.X -= ninfo.DefaultWidth / 2;
                cnPoint.Y -= ninfo.DefaultHeight / 2;
                if (cnPoint.X < 0)
                    cnPoint.X = 0;
                if (cnPoint.Y < 0)
                    cnPoint.Y = 0;
                n.designerData.bounds.Location = cnPoint;
                n.designerData.bounds.Size = new Size(ninfo.DefaultWidth, ninfo.DefaultHeight);
                programNodesControl.Controls.Add(n.designer.control);
                ((NodeDesigner)n.designer).programDesignerControl = this;

                NodeDesignerControl ndcontrol = (NodeDesignerControl)n.designer.control;
                ndcontrol.isSelected = true;
                ndcontrol.OnSelectedChanged();
                ndcontrol.lockSize = ninfo.lockSize;
                ndcontrol.lockWidth = ninfo.lockWidth;
                ndcontrol.lockHeight = ninfo.lockHeight;
                DeselectAll(); // as a drop from the Nodes panel does: the nodes selected before lose their mark too
                selectedNodes.Add(n);
                NodeSelectionChanged();
                programNodesControl.Invalidate(true);
                n.designer.control.Focus();
            }
        }

        private void debugBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {

            
        }

        /// <summary>
        /// Builds the "Tools" bar with Add (disabled), Delete, Edit Connections (Ctrl+Y) and Debug,
        /// and the popup menu with Add, Delete, Cut (Ctrl+X), Copy (Ctrl+C) and Paste (Ctrl+V).
        /// Delete, Cut, Copy and Paste start disabled until the selection and clipboard checks
        /// enable them. The canvas fills the rest with a 10000x10000 scroll area and holds the
        /// hidden node picker as a child.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramDesignerControl));
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.addBarSubItem = new DevExpress.XtraBars.BarSubItem();
            this.deleteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.editEnabledBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.debugBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.popupAddBarSubItem = new DevExpress.XtraBars.BarSubItem();
            this.cutBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.copyBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.pasteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.programNodesControl = new ProgramNodesControl();
            this.nodeTypePickUserControl = new NodeTypePickUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.programNodesControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.addBarSubItem,
            this.deleteBarButtonItem,
            this.popupAddBarSubItem,
            this.cutBarButtonItem,
            this.copyBarButtonItem,
            this.pasteBarButtonItem,
            this.editEnabledBarCheckItem,
            this.debugBarButtonItem});
            this.barManager.MaxItemId = 11;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addBarSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.deleteBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.editEnabledBarCheckItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.debugBarButtonItem)});
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // addBarSubItem
            // 
            this.addBarSubItem.Caption = "Add";
            this.addBarSubItem.Enabled = false;
            this.addBarSubItem.Glyph = global::RENVOTEC.Crawler.API.Properties.Resources.add2;
            this.addBarSubItem.Id = 0;
            this.addBarSubItem.Name = "addBarSubItem";
            this.addBarSubItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // deleteBarButtonItem
            // 
            this.deleteBarButtonItem.Caption = "Delete";
            this.deleteBarButtonItem.Enabled = false;
            this.deleteBarButtonItem.Glyph = global::RENVOTEC.Crawler.API.Properties.Resources.delete_6;
            this.deleteBarButtonItem.Id = 2;
            this.deleteBarButtonItem.Name = "deleteBarButtonItem";
            this.deleteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteBarButtonItem_ItemClick);
            // 
            // editEnabledBarCheckItem
            // 
            this.editEnabledBarCheckItem.Caption = "Edit Connections";
            this.editEnabledBarCheckItem.Glyph = ((System.Drawing.Image)(resources.GetObject("editEnabledBarCheckItem.Glyph")));
            this.editEnabledBarCheckItem.Id = 9;
            this.editEnabledBarCheckItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y));
            this.editEnabledBarCheckItem.Name = "editEnabledBarCheckItem";
            this.editEnabledBarCheckItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.editEnabledBarCheckItem_CheckedChanged);
            // 
            // debugBarButtonItem
            // 
            this.debugBarButtonItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.debugBarButtonItem.Caption = "Debug";
            this.debugBarButtonItem.Id = 10;
            this.debugBarButtonItem.Name = "debugBarButtonItem";
            this.debugBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.debugBarButtonItem_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(677, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 463);
            this.barDockControlBottom.Size = new System.Drawing.Size(677, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 432);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(677, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 432);
            // 
            // popupAddBarSubItem
            // 
            this.popupAddBarSubItem.Caption = "Add";
            this.popupAddBarSubItem.Glyph = global::RENVOTEC.Crawler.API.Properties.Resources.add2;
            this.popupAddBarSubItem.Id = 3;
            this.popupAddBarSubItem.Name = "popupAddBarSubItem";
            // 
            // cutBarButtonItem
            // 
            this.cutBarButtonItem.Caption = "Cut";
            this.cutBarButtonItem.Enabled = false;
            this.cutBarButtonItem.Glyph = global::RENVOTEC.Crawler.API.Properties.Resources.Cut;
            this.cutBarButtonItem.Id = 4;
            this.cutBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X));
            this.cutBarButtonItem.Name = "cutBarButtonItem";
            this.cutBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cutBarButtonItem_ItemClick);
            // 
            // copyBarButtonItem
            // 
            this.copyBarButtonItem.Caption = "Copy";
            this.copyBarButtonItem.Enabled = false;
            this.copyBarButtonItem.Glyph = global::RENVOTEC.Crawler.API.Properties.Resources.Copy;
            this.copyBarButtonItem.Id = 5;
            this.copyBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C));
            this.copyBarButtonItem.Name = "copyBarButtonItem";
            this.copyBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.copyBarButtonItem_ItemClick);
            // 
            // pasteBarButtonItem
            // 
            this.pasteBarButtonItem.Caption = "Paste";
            this.pasteBarButtonItem.Enabled = false;
            this.pasteBarButtonItem.Glyph = global::RENVOTEC.Crawler.API.Properties.Resources.Paste3;
            this.pasteBarButtonItem.Id = 6;
            this.pasteBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V));
            this.pasteBarButtonItem.Name = "pasteBarButtonItem";
            this.pasteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pasteBarButtonItem_ItemClick);
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.popupAddBarSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.deleteBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cutBarButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.copyBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pasteBarButtonItem)});
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // programNodesControl
            // 
            this.programNodesControl.AllowDrop = true;
            this.programNodesControl.AutoScroll = true;
            this.programNodesControl.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.programNodesControl.AutoScrollMinSize = new System.Drawing.Size(10000, 10000);
            this.programNodesControl.BackColor = System.Drawing.Color.FromArgb(88, 88, 88);
            this.programNodesControl.Controls.Add(this.nodeTypePickUserControl);
            this.programNodesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.programNodesControl.Location = new System.Drawing.Point(0, 31);
            this.programNodesControl.Name = "programNodesControl";
            this.programNodesControl.Size = new System.Drawing.Size(677, 432);
            this.programNodesControl.TabIndex = 9;
            this.programNodesControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.programNodesControl_DragDrop);
            this.programNodesControl.DragOver += new System.Windows.Forms.DragEventHandler(this.programNodesControl_DragOver);
            this.programNodesControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.programNodesControl_KeyDown);
            this.programNodesControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.programNodesControl_MouseDoubleClick);
            this.programNodesControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.programNodesControl_MouseDown);
            this.programNodesControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.programNodesControl_MouseMove);
            this.programNodesControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.programNodesControl_MouseUp);
            // 
            // nodeTypePickUserControl
            // 
            this.nodeTypePickUserControl.BackColor = System.Drawing.Color.Transparent;
            this.nodeTypePickUserControl.Location = new System.Drawing.Point(140, 75);
            this.nodeTypePickUserControl.Name = "nodeTypePickUserControl";
            this.nodeTypePickUserControl.Size = new System.Drawing.Size(311, 324);
            this.nodeTypePickUserControl.TabIndex = 14;
            this.nodeTypePickUserControl.Visible = false;
            this.nodeTypePickUserControl.DoHide += new System.EventHandler(this.nodeTypePickUserControl_DoHide);
            this.nodeTypePickUserControl.DoNodeSelect += new System.EventHandler(this.nodeTypePickUserControl_DoNodeSelect);
            // 
            // ProgramDesignerControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.Controls.Add(this.programNodesControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ProgramDesignerControl";
            this.Size = new System.Drawing.Size(677, 463);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.programNodesControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Opaque is set and transparent back colours are turned off, so WinForms does not paint a
        /// background before Paint; everything shown comes from the control's own painting.
        /// </summary>
        private class PasteDrawControl : Control
        {
            public PasteDrawControl()
            {
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
                this.SetStyle(ControlStyles.Opaque, true);
                this.UpdateStyles();
            }
        }
    }
}
