/*
 * Draws one program node as a rounded box in a visual node designer, and handles selecting, moving
 * and resizing it and starting or breaking connections from its pins. The node's
 * designerData.bounds holds the shared geometry. Location and size changes are written into it,
 * and the outline paths, edge hit bands and pin positions are rebuilt from it. Pins come from the
 * node's public properties that carry NodePropertyPin. They are registered with the program
 * designer, with inputs spread along the top edge and outputs along the bottom. A mouse press
 * records the bounds of every selected node and the screen cursor position, and later moves or
 * resizes apply one common offset to all of them. Connection drags are passed on to the owning
 * ProgramDesignerControl.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Net;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Utils;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    /// <summary>
    /// Visual for a single Node. It is created either empty or bound to a node, and the most
    /// drawing and mouse logic only runs when a node is bound.
    /// </summary>
    public class NodeDesignerControl : DesignerControl
    {
        /// <summary>
        /// borderPen outlines cPath on every paint; borderSelPen draws the translucent selection
        /// ring on selPath and has its settings reassigned each time a selected node is painted.
        /// </summary>
        private Pen borderPen,
                    borderSelPen;

        //< Control Members
        internal bool hasNode = false;
        /// <summary>
        /// The model being edited; its designerData.bounds is read and written directly by this
        /// control, and its designer is cast to NodeDesigner to reach the ProgramDesignerControl.
        /// </summary>
        internal Node node;
        /// <summary>
        /// Three rounded outlines at insets 3, 5 and 10 from the control edge: cPath is the visible
        /// body and click area, selPath the selection ring, and inPath the inner region where the
        /// cursor means "move" rather than "resize".
        /// </summary>
        internal GraphicsPath cPath,
                            selPath,
                            inPath;
        
        /// <summary>
        /// Which edges the cursor is over while hovering a selected node; set in OnMouseMove,
        /// cleared on any buttonless move, and read by the resize code to decide which sides of
        /// every selected node change.
        /// </summary>
        protected internal bool topOver = false,
                                bottOver = false,
                                leftOver = false,
                                rightOver = false;

        /// <summary>
        /// Edge hit bands rebuilt in UpdateGraphics; a point in both topRect and leftRect is
        /// treated as a corner.
        /// </summary>
        private Rectangle topRect,
                                bottRect,
                                leftRect,
                                rightRect;

        /// <summary>
        /// Screen cursor position at the last press, used as the origin for resize offsets.
        /// </summary>
        Point borderMouseDownPos = new Point();
        /// <summary>
        /// True only after a left press on a selected node inside an edge band; switches left drags
        /// from moving to resizing.
        /// </summary>
        bool borderMouseDown = false;
        /// <summary>
        /// Copy of designerData.bounds taken at press time; both move and resize compute the new
        /// bounds from this copy plus the cursor offset, so the result does not drift over many
        /// mouse moves.
        /// </summary>
        Rectangle borderMouseDownRect = new Rectangle();
        /// <summary>
        /// Screen cursor position at the last press, used as the origin for move offsets.
        /// </summary>
        Point mouseDownPos = new Point();
        internal bool isSelected = false;

        /// <summary>
        /// Shared by the title and the debug text. OnPaint sets its alignments on every paint, so
        /// any value assigned here only matters until the first paint.
        /// </summary>
        StringFormat nameStringFormat = new StringFormat(StringFormatFlags.NoWrap)
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center,
                Trimming = StringTrimming.EllipsisCharacter
            };

        /// <summary>
        /// Pixel-sized font for the debug overlay, disposed in Dispose.
        /// </summary>
        Font infoFont = new Font("Consolas", 10.0f, GraphicsUnit.Pixel);


        /// <summary>
        /// textBrush follows ForeColor and is recreated whenever it changes; textShBrush is a
        /// semi-transparent black used for the title halo.
        /// </summary>
        Brush textBrush;
        Brush textShBrush;
        /// <summary>
        /// backBrush fills an unselected body; backSelBrush is a brightened copy used when
        /// selected. Both are created by the BackColor setter.
        /// </summary>
        Brush backBrush;
        Brush backSelBrush;

        /// <summary>
        /// Copied from the node type's NodeInfo attribute in Init; lockSize blocks all resizing and
        /// the resize cursors, while lockWidth and lockHeight block only one axis.
        /// </summary>
        internal bool lockSize = false;
        internal bool lockWidth = false;
        internal bool lockHeight = false;

        /// <summary>
        /// Pins in layout order; the order follows the property order returned by reflection in
        /// RefreshPins.
        /// </summary>
        public List<NodeDesignerPin> pinsInput = new List<NodeDesignerPin>(),
                                        pinsOutput = new List<NodeDesignerPin>();
        /// <summary>
        /// Pin under the cursor as of the last mouse move; when it is non-null, presses act on the
        /// pin instead of the node.
        /// </summary>
        internal NodeDesignerPin pinOver = null;

        /// <summary>
        /// Pin that received the last left press, reset to null on every press.
        /// </summary>
        internal NodeDesignerPin mouseDownPin = null;
        internal bool mouseLeftDown = false;
        //~ Control Members >

        protected internal bool showTitle = true;
        /// <summary>
        /// When true the title is drawn top-left with extra padding instead of centred, and the
        /// debug text is written on one line.
        /// </summary>
        protected internal bool titleTop = false;

        /// <summary>
        /// Pixel offset added to the title rectangle after alignment.
        /// </summary>
        protected internal Point titlePositionAdjust = new Point();

        internal bool useAntiAlias = true;

        /// <summary>
        /// Shows pin tooltips; AllowHtmlText is enabled in InitializeComponent, which is why pin
        /// info strings contain bold tags.
        /// </summary>
        internal DevExpress.Utils.ToolTipController toolTipController;

        private System.ComponentModel.IContainer components;

        #region << Events >>

        // Declare event.
        public event EventHandler SelectedChanged;

        // Wrap event invocations inside a protected virtual method
        // to allow derived classes to override the event invocation behavior
        protected internal virtual void OnSelectedChanged()
        {
            // Check if there are any Subscribers
            if (SelectedChanged != null)
            {
                // Call the Event
                SelectedChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region << Properties >>

        /// <summary>
        /// Read-only; selection is changed through DoSelect or the mouse handlers so that the
        /// program control's selectedNodes list stays in step.
        /// </summary>
        [Browsable(false)]
        public bool IsSelected
        {
            get { return this.isSelected; }
        }

        /// <summary>
        /// Hidden from the designer property grid; setting it repaints.
        /// </summary>
        [Browsable(false)]
        public bool ShowTitle
        {
            get { return this.showTitle; }
            set
            {
                this.showTitle = value;
                this.Invalidate();
            }
        }

        [Browsable(false)]
        public Point TitlePositionAdjust
        {
            get { return this.titlePositionAdjust; }
            set
            {
                this.titlePositionAdjust = value;
                this.Invalidate();
            }
        }

        #endregion

        #region << TemplateControl Class Methods >>

        /// <summary>
        /// Default constructor for control
        /// </summary>
        public NodeDesignerControl()
        {
            this.Init();
        }

        /// <summary>
        /// Passing null leaves hasNode false, so Init skips the node-based setup.
        /// </summary>
        public NodeDesignerControl(Node node)
        {
            this.node = node;
            this.hasNode = this.node != null;
            this.Init();
        }

        /// <summary>
        /// Managed resources are released only when disposing is true; otherwise the method goes
        /// straight to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposing)
            {
                base.Dispose(disposing);
                return;
            }
            // ClearPins runs first so the pin ids are removed from the program designer's pin
            // tables before the control goes away.
            this.ClearPins();
            this.borderPen.Dispose();
            this.borderSelPen.Dispose();
            // backBrush and backSelBrush are disposed without a null check; they exist because
            // InitializeComponent assigns BackColor during construction.
            this.backBrush.Dispose();
            this.backSelBrush.Dispose();
            this.infoFont.Dispose();
            // The three paths are created together in UpdateGraphics, so checking cPath alone
            // covers all three.
            if (this.cPath != null)
            {
                this.cPath.Dispose();
                this.inPath.Dispose();
                this.selPath.Dispose();
            }
            if (this.textBrush != null)
            {
                this.textBrush.Dispose();
                this.textBrush = null;
            }
            if (this.textShBrush != null)
            {
                this.textShBrush.Dispose();
                this.textShBrush = null;
            }
            this.nameStringFormat.Dispose();
            this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes this node the only selected node: the whole selection is cleared, this node is
        /// added, and listeners and the program control are told before everything is repainted.
        /// </summary>
        public void DoSelect()
        {
            ProgramDesignerControl pdc = ((NodeDesigner)this.node.designer).programDesignerControl;
            pdc.DeselectAll();
            pdc.selectedNodes.Add(this.node);
            this.isSelected = true;
            this.OnSelectedChanged();
            pdc.NodeSelectionChanged();
            pdc.Invalidate(true);
        }

        /// <summary>
        /// Sets up painting styles, child components, pens and brushes, then reads the node type's
        /// lock flags and builds the geometry and pins. UpdateGraphics must run before RefreshPins
        /// because the pin layout uses the control's current client rectangle.
        /// </summary>
        protected virtual void Init()
        {
            // Opaque together with the empty OnPaintBackground means OnPaint alone is responsible
            // for every pixel, including the corners outside the rounded body.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.StandardClick, true);
            // The control is not selectable by the framework; node selection is tracked in the
            // isSelected flag instead.
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();

            // InitializeComponent assigns BackColor and ForeColor, so their setters create
            // backBrush, backSelBrush and textBrush at this point.
            this.InitializeComponent();

            this.Cursor = Cursors.Hand;

            this.borderPen = new Pen(Brushes.Black, 1f);
            this.borderPen.Alignment = PenAlignment.Outset;
            this.borderSelPen = new Pen(Color.FromArgb(200, Color.White), 1f);
            this.borderSelPen.Alignment = PenAlignment.Center;
            this.borderSelPen.DashStyle = DashStyle.Solid;

            // The ForeColor setter has already created textBrush, so that brush is disposed before
            // it is replaced.
            if (this.textBrush != null)
                this.textBrush.Dispose();
            this.textBrush = new SolidBrush(this.ForeColor);
            this.textShBrush = new SolidBrush(Color.FromArgb(150, 0, 0, 0));

            if (!this.hasNode)
                return;
            // NodeInfo is read from the node's runtime type; without the attribute all three lock
            // flags stay false.
            NodeInfo nodeInfo = this.node.GetType().GetCustomAttribute<NodeInfo>();
            if (nodeInfo != null)
            {
                this.lockSize = nodeInfo.lockSize;
                this.lockWidth = nodeInfo.lockWidth;
                this.lockHeight = nodeInfo.lockHeight;
            }

            this.UpdateGraphics();
            this.RefreshPins();
        }

        /// <summary>
        /// Key presses on a node are passed on to the program control's key handler, with the
        /// program control given as the sender.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (this.node.designer != null)
            {
                ProgramDesignerControl pdc = ((NodeDesigner)this.node.designer).programDesignerControl;
                pdc.programNodesControl_KeyDown(pdc, new KeyEventArgs(e.KeyData));
            }
        }

        /// <summary>
        /// Hides any pin tooltip when focus leaves the node.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            this.toolTipController.HideHint();

            base.OnLeave(e);
        }

        /// <summary>
        /// Each change replaces textBrush so the title uses the new colour on the next paint.
        /// </summary>
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                if(this.textBrush != null)
                    this.textBrush.Dispose();
                this.textBrush = new SolidBrush(this.ForeColor);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Invalidates the parent area this control covers, including child controls, so
        /// parent-drawn content under the node is repainted too.
        /// </summary>
        protected void InvalidateEx()
        {
            if (Parent == null)
                return;
            Rectangle rc = new Rectangle(this.Location, this.Size);
            Parent.Invalidate(rc, true);
        }

        /// <summary>
        /// Rebuilds the three outlines, the four edge bands and the pin positions from
        /// designerData.bounds. It runs after every location or size change.
        /// </summary>
        private void UpdateGraphics()
        {
            if (this.cPath != null)
            {
                this.cPath.Dispose();
                this.selPath.Dispose();
                this.inPath.Dispose();
            }
            // Only the size of bounds is used here; the paths sit in control coordinates starting
            // at 0,0.
            this.cPath = CreateRoundGraphicsPath(new Rectangle(0, 0, node.designerData.bounds.Width, node.designerData.bounds.Height), 3, node.designerData.cornerRadius);
            this.selPath = CreateRoundGraphicsPath(new Rectangle(0, 0, node.designerData.bounds.Width, node.designerData.bounds.Height), 5, node.designerData.cornerRadius - 1);
            this.inPath = CreateRoundGraphicsPath(new Rectangle(0, 0, node.designerData.bounds.Width, node.designerData.bounds.Height), 10, node.designerData.cornerRadius - 2);

            Rectangle r = node.designerData.bounds;
            int c = node.designerData.cornerRadius;
            // Each edge band is c + s pixels deep, and for radii below 3 it is widened to 8
            // pixels. For example, radius 5 gives bands 10 deep, while radius 2 gives s = 6 and
            // bands 8 deep.
            int s = c;
            if (c < 3) s = 8 - c;
            topRect = new Rectangle(0, 0, r.Width, c + s);
            bottRect = new Rectangle(0, r.Height - c - s, r.Width, c + s);
            leftRect = new Rectangle(0, 0, c + s, r.Height);
            rightRect = new Rectangle(r.Width - c - s, 0, c + s, r.Height);

            this.UpdatePinPositions();
        }

        /// <summary>
        /// The new location is written into the model before the base handler runs, so handlers of
        /// the base event already see the updated bounds.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            this.node.designerData.bounds.Location = this.Location;
            base.OnLocationChanged(e);
            this.UpdateGraphics();
        }

        /// <summary>
        /// Keeps bounds.Size equal to the control size; resizing through the mouse sets the bounds
        /// first and then the control size, and this writes the same value back.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            this.node.designerData.bounds.Size = this.Size;
            base.OnSizeChanged(e);
            this.UpdateGraphics();
        }

        /// <summary>
        /// Recreates backBrush and a brighter backSelBrush. Each channel is multiplied by 1.2 and
        /// passed through Misc.LimitValue with bounds 0 and 255, so grey 130 becomes 156 for the
        /// selected fill.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                if (backBrush != null)
                {
                    backBrush.Dispose();
                    this.backSelBrush.Dispose();
                }
                backBrush = new SolidBrush(this.BackColor);
                float aDiff = 1.2f;
                backSelBrush = new SolidBrush(Color.FromArgb(
                    Misc.LimitValue((int)(this.BackColor.R * aDiff), 0, 255),
                    Misc.LimitValue((int)(this.BackColor.G * aDiff), 0, 255),
                    Misc.LimitValue((int)(this.BackColor.B * aDiff), 0, 255)
                    ));
                this.Invalidate();
            }
        }

        /// <summary>
        /// When the control is added to a parent, it takes its position and size from the stored
        /// bounds. This fires OnLocationChanged and OnSizeChanged, which rebuild the geometry.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (this.Parent != null)
            {
                this.Location = this.node.designerData.bounds.Location;
                this.Size = this.node.designerData.bounds.Size;
            }
        }

        /// <summary>
        /// Left empty on purpose: OnPaint clears the whole surface itself, and an extra background
        /// pass would only cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Clearing with the parent's colour fills the corners outside the rounded path so they
            // blend with the canvas.
            e.Graphics.Clear(this.Parent.BackColor);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // A selected node gets the lighter fill and a faint white ring on selPath inside the
            // black border.
            if (this.isSelected)
            {
                e.Graphics.FillPath(this.backSelBrush, this.cPath);
                this.borderSelPen.Width = 1;
                this.borderSelPen.Alignment = PenAlignment.Outset;
                this.borderSelPen.Color = Color.FromArgb(60, Color.White);
                this.borderSelPen.DashStyle = DashStyle.Solid;
                e.Graphics.DrawPath(this.borderSelPen, this.selPath);
                e.Graphics.DrawPath(this.borderPen, this.cPath);
            }
            else
            {
                e.Graphics.FillPath(this.backBrush, this.cPath);
                e.Graphics.DrawPath(this.borderPen, this.cPath);
            }

            Rectangle shRect = this.ClientRectangle;
            Rectangle r = this.ClientRectangle;

            if (this.showTitle)
            {
                // The title area is inset 3 pixels, and a further 12 horizontally and 6 vertically
                // when the title is top-aligned.
                r.Inflate(-3, -3);

                // The title is the node name followed by the description in parentheses when the
                // description is not empty.
                string str = node.Name;
                if (node.description.Length > 0)
                {
                    str += " (" + node.description + ")";
                }

                if (this.titleTop)
                {
                    r.Inflate(-12, -6);
                    this.nameStringFormat.LineAlignment = StringAlignment.Near;
                    this.nameStringFormat.Alignment = StringAlignment.Near;
                }
                else
                {
                    this.nameStringFormat.LineAlignment = StringAlignment.Center;
                    this.nameStringFormat.Alignment = StringAlignment.Center;
                }
                r.X += this.titlePositionAdjust.X;
                r.Y += this.titlePositionAdjust.Y;

                // The title is drawn six times in translucent black at one-pixel side and diagonal
                // offsets to form a dark halo, and then once in textBrush on top.
                Point[] shOffsets = new Point[]
                {
                    new Point(-1, 1),
                    new Point(1, 1),
                    new Point(-1, 0),
                    new Point(1, 0),
                    new Point(-1, -1),
                    new Point(1, -1)
                };
                foreach (Point shOffset in shOffsets)
                {
                    shRect = r;
                    shRect.Offset(shOffset);
                    e.Graphics.DrawString(str, this.Font, this.textShBrush, shRect, this.nameStringFormat);
                }
                e.Graphics.DrawString(str, this.Font, this.textBrush, r, this.nameStringFormat);
            }

            // Debug overlay showing id, position and size, right-aligned near the top using the
            // width of shRect. Black copies at four diagonal offsets outline the white text.
            if (ProjectDesignerControl.EnableDebug)
            {
                string nfo = "";
                if (titleTop)
                    nfo += "ID: " + node.id.ToString()
                         + ", Pos: " + node.designerData.bounds.Location.X + "; " + node.designerData.bounds.Location.Y
                         + ", Size: " + node.designerData.bounds.Size.Width + "x" + node.designerData.bounds.Size.Height;
                else
                    nfo += "ID:\t" + node.id.ToString()
                        + "\nPos:\t" + node.designerData.bounds.Location.X + "; " + node.designerData.bounds.Location.Y
                        + "\nSize:\t" + node.designerData.bounds.Size.Width + "x" + node.designerData.bounds.Size.Height;
                Point nfoPos = new Point(25, 10);
                this.nameStringFormat.Alignment = StringAlignment.Far;
                this.nameStringFormat.LineAlignment = StringAlignment.Near;
                Size tDs = Size.Truncate(e.Graphics.MeasureString(nfo, this.infoFont));
                // shRect is the client rectangle when no title is drawn, otherwise the last shadow
                // rectangle; the text's left edge is placed so its right edge meets that width.
                nfoPos.X = shRect.Width - tDs.Width;
                e.Graphics.DrawString(nfo, this.infoFont, Brushes.Black, nfoPos.X + 1, nfoPos.Y + 1);
                e.Graphics.DrawString(nfo, this.infoFont, Brushes.Black, nfoPos.X - 1, nfoPos.Y - 1);
                e.Graphics.DrawString(nfo, this.infoFont, Brushes.Black, nfoPos.X - 1, nfoPos.Y + 1);
                e.Graphics.DrawString(nfo, this.infoFont, Brushes.Black, nfoPos.X + 1, nfoPos.Y - 1);
                e.Graphics.DrawString(nfo, this.infoFont, Brushes.White, nfoPos.X, nfoPos.Y);
            }

            // Pins are drawn last so they sit above the body and the text.
            this.DrawPins(e.Graphics);
        }

        /// <summary>
        /// Hit test in control coordinates. Input pins are checked first; output pins are searched
        /// only while pinOver is null, which it always is when OnMouseMove calls this.
        /// </summary>
        public NodeDesignerPin FindPinAtPoint(Point testPoint)
        {
            foreach (NodeDesignerPin p in this.pinsInput)
            {
                if (p.pinRect.Contains(testPoint))
                {
                    return p;
                }
            }

            if (this.pinOver == null)
            {
                foreach (NodeDesignerPin p in this.pinsOutput)
                {
                    if (p.pinRect.Contains(testPoint))
                    {
                        return p;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds an output pin by property name, returning the first match or null.
        /// </summary>
        public NodeDesignerPin FindOutDesignerPin(string name)
        {
            foreach (NodeDesignerPin p in this.pinsOutput)
            {
                if (p.name == name)
                    return p;
            }
            return null;
        }

        public NodeDesignerPin FindInDesignerPin(string name)
        {
            foreach (NodeDesignerPin p in this.pinsInput)
            {
                if (p.name == name)
                    return p;
            }
            return null;
        }

        /// <summary>
        /// Nothing is drawn while the control is hidden.
        /// </summary>
        private void DrawPins(Graphics g)
        {
            if (!this.Visible) return;

            foreach (NodeDesignerPin p in this.pinsInput)
            {
                p.Draw(g);
            }
            foreach (NodeDesignerPin p in this.pinsOutput)
            {
                p.Draw(g);
            }
        }

        /// <summary>
        /// Spreads pins evenly, inputs 4 pixels below the top and outputs 5 pixels above the
        /// bottom. With width 100 and three pins, increment = 100/4 = 25 and the first X = 50 -
        /// 25*2*0.5 = 25, giving 25, 50, 75. A single pin lands at the centre.
        /// </summary>
        private void UpdatePinPositions()
        {
            float left = this.ClientRectangle.X;
            float right = this.ClientRectangle.Right;
            float width = right - left;
            float increment = width / (float)(this.pinsInput.Count + 1);
            float mid = width * 0.5f;
            float start = left+mid;
            float startPoint = start;

            for (int i = 0; i < this.pinsInput.Count; i++)
            {
                // The group is centred on mid: it shifts left by half the span between the first
                // and last pin, then steps by increment.
                startPoint = left + mid - increment * (float)(this.pinsInput.Count - 1) * 0.5f + increment * i;

                NodeDesignerPin pin = this.pinsInput[i];
                pin.pos.X = (int)startPoint;
                pin.pos.Y = this.ClientRectangle.Y + 4;

                pin.UpdatePinBounds();
            }

            increment = width / (float)(this.pinsOutput.Count + 1);
            mid = width * 0.5f;
            start = left + mid;
            startPoint = start;

            for (int i = 0; i < this.pinsOutput.Count; i++)
            {
                startPoint = left + mid - increment * (float)(this.pinsOutput.Count - 1) * 0.5f + increment * i;

                NodeDesignerPin pin = this.pinsOutput[i];
                pin.pos.X = (int)startPoint;
                pin.pos.Y = this.ClientRectangle.Bottom - 5;

                pin.UpdatePinBounds();
            }
        }

        /// <summary>
        /// Ties each property connection that involves this node to the designer pins for its ends,
        /// looked up by property name. The designer draws the connection only if both ends are
        /// found.
        /// </summary>
        public void UpdatePinDesigners()
        {
            foreach (NodeConnection c in node.program.FindConnectionByNode(node))
            {
                if (c is NodeConnectionProperty)
                {
                    NodeConnectionProperty cp = (NodeConnectionProperty)c;
					// As source, this node resolves its own output pin and also tries the target's
					// input pin, but only if that is still unset and the target already has a
					// designer.
					if (cp.source == node)
					{
						cp.sourceDesignerPin = FindOutDesignerPin(cp.sourcePropInfo.Name);
						if (cp.targetDesignerPin == null)
						{
							if (cp.target.designer != null)
							{
								cp.targetDesignerPin = ((NodeDesignerControl)cp.target.designer.control).FindInDesignerPin(cp.targetPropInfo.Name);
							}
						}
					}
					else if (cp.target == node)
					{
						cp.targetDesignerPin = FindInDesignerPin(cp.targetPropInfo.Name);
					}
					// A connection whose property has no matching pin on either side is left
					// disabled in the designer.
					cp.enableDesigner = cp.sourceDesignerPin != null && cp.targetDesignerPin != null;
                }
            }
        }

        /// <summary>
        /// Removes this node's pins from the program designer's inPins and outPins tables, which
        /// are keyed by pin type GUID and pin id, and then empties both local lists. The tables are
        /// only touched when a node and a program designer exist.
        /// </summary>
        internal void ClearPins()
        {
            if (this.hasNode && this.node.program.designer != null)
            {
                foreach (NodeDesignerPin p in this.pinsOutput)
                {
                    this.node.program.designer.outPins[p.pinType.GUID].Remove(p.id);
                }
                foreach (NodeDesignerPin p in this.pinsInput)
                {
                    this.node.program.designer.inPins[p.pinType.GUID].Remove(p.id);
                }
            }
            this.pinsInput.Clear();
            this.pinsOutput.Clear();
        }

        /// <summary>
        /// Creates the designer pins for one marked property. Auto direction gives an input if the
        /// property has a setter and an output if it has a getter, so a read-write property gets
        /// both. Input or Output gives exactly one.
        /// </summary>
        private void ProcNodePropertyPin(NodePropertyPin nPropertyPin, PropertyInfo cpi, bool createStates)
        {
            bool hasInput = false;
            bool hasOutput = false;
            if (nPropertyPin.direction == NodePinDirection.Auto)
            {
                hasInput = cpi.CanWrite;
                hasOutput = cpi.CanRead;
            }
            else
            {
                hasInput = nPropertyPin.direction == NodePinDirection.Input;
                hasOutput = nPropertyPin.direction == NodePinDirection.Output;
            }
            if (hasInput)
            {
                NodeDesignerPin np = new NodeDesignerPin(this);
                // Every pin gets a fresh id from the program designer and is registered under its
                // type, which is what ClearPins later removes.
                np.id = this.node.program.designer.GetNewDesignerPinID();
                np.name = cpi.Name;
                np.info = "<b>Type: </b>" + cpi.PropertyType.Name.Replace(cpi.PropertyType.Namespace + ".", "");
                np.type = NodeDesignerPinType.Property;
                np.pinType = cpi.PropertyType;
                this.pinsInput.Add(np);
                this.node.program.designer.AddPin(np.pinType, np);

                // A pin state is stored per input pin, keyed by the running count, with the
                // property's current value as text. Null becomes an empty string, and the text is
                // HTML-decoded.
                if (createStates)
                {
                    int i = this.node.designerData.pinStates.Count;
                    object obj = cpi.CanRead ? this.node.GetType().GetProperty(np.name).GetValue(this.node) : null; // an input may have no getter
                    if (obj == null)
                    {
                        obj = "";
                    }
                    this.node.designerData.pinStates.Add(i, new DesignerData.PinState()
                    {
                        index = i,
                        Name = np.name,
                        Value = WebUtility.HtmlDecode(obj.ToString()),
                    });
                }
            }
            if (hasOutput)
            {
                NodeDesignerPin np = new NodeDesignerPin(this);
                np.id = this.node.program.designer.GetNewDesignerPinID();
                np.isOutput = true;
                np.name = cpi.Name;
                np.info = "<b>Type: </b> " + cpi.PropertyType.Name.Replace(cpi.PropertyType.Namespace + ".", "");
                np.type = NodeDesignerPinType.Property;
                np.pinType = cpi.PropertyType;
                this.pinsOutput.Add(np);
                this.node.program.designer.AddPin(np.pinType, np);
            }
        }

        /// <summary>
        /// Rebuilds all pins from the node's properties, re-links connections to the new pin
        /// objects and lays them out. Any previously held NodeDesignerPin references become stale
        /// after this call.
        /// </summary>
        public void RefreshPins()
        {
            this.ClearPins();

            // Pin states are only created on the first build, when none are stored; later
            // refreshes keep the saved states.
            bool createStates = this.node.designerData.pinStates.Count == 0;

            if (this.node is IPins)
            {
                IPins n = (IPins)this.node;

                List<NodePin> aps = n.Pins;
            }

            // Only public properties whose own declaration carries NodePropertyPin are considered,
            // because attribute inheritance is turned off.
            foreach (PropertyInfo cpi in this.node.GetType().GetProperties())
            {
                NodePropertyPin nPropertyPin = cpi.GetCustomAttribute<NodePropertyPin>(false);

                if (nPropertyPin != null)
                    this.ProcNodePropertyPin(nPropertyPin, cpi, createStates);
            }
            this.UpdatePinDesigners();
            this.UpdatePinPositions();

            this.Invalidate();
        }

        /// <summary>
        /// Builds a closed rounded rectangle inset by borderSize on every side. The radius is
        /// passed through Misc.LimitValue with bounds 0 and half the width. For a 100x60 rect,
        /// border 3 and radius 8, the path spans 3,3 to 96,56 with 16x16 corner arcs.
        /// </summary>
        private GraphicsPath CreateRoundGraphicsPath(Rectangle rect, int borderSize, int radius)
        {
            int roundRadius = Misc.LimitValue(radius, 0, rect.Width / 2);
            // The width and height are reduced by one so the outline stays inside the pixel grid
            // of the control.
            Rectangle rectPath = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            int offset = borderSize;
            rectPath.X += offset;
            rectPath.Y += offset;
            rectPath.Width -= offset * 2;
            rectPath.Height -= offset * 2;
            Rectangle rcLeftTop = new Rectangle(rectPath.Left, rectPath.Top, 2 * roundRadius, 2 * roundRadius);
            Rectangle rcRightTop = rcLeftTop;
            rcRightTop.X = rectPath.Right - 2 * roundRadius;
          
            Rectangle rcRightBottom = rcRightTop;
            rcRightBottom.Y = rectPath.Bottom - 2 * roundRadius;
            Rectangle rcLeftBottom = rcLeftTop;
            rcLeftBottom.Y = rectPath.Bottom - 2 * roundRadius;

            // Corner points in clockwise order. Only the entries used by AddLine matter: they join
            // the end of one arc to the start of the next.
            Point[] pts = new Point[]
            {
				new Point( rcLeftTop.Left,      rcLeftTop.Bottom ),
				rcLeftTop.Location,
				new Point( rcLeftTop.Right,     rcLeftTop.Top ),
                rcRightTop.Location,
				new Point( rcRightTop.Right,     rcRightTop.Top ),
				new Point( rcRightTop.Right,     rcRightTop.Bottom ),
				new Point( rcRightBottom.Right,  rcRightBottom.Top ),
                new Point( rcRightBottom.Right,  rcRightBottom.Bottom ),
				new Point( rcRightBottom.Left,   rcRightBottom.Bottom ),
				new Point( rcLeftBottom.Right,   rcLeftBottom.Bottom ),
                new Point( rcLeftBottom.Left,    rcLeftBottom.Bottom ),
            	rcLeftBottom.Location,
			};

            // Arcs go clockwise from the top-left corner (180, 270, 0, 90 degrees) with straight
            // edges between them.
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            path.AddArc(rcLeftTop, 180, 90);
            path.AddLine(pts[2], pts[3]);
            path.AddArc(rcRightTop, 270, 90);
            path.AddLine(pts[5], pts[6]);
            path.AddArc(rcRightBottom, 0, 90);
            path.AddLine(pts[8], pts[9]);
            path.AddArc(rcLeftBottom, 90, 90);
            path.AddLine(pts[11], pts[0]);
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Handles hover feedback (pin tooltips, resize cursors), connection dragging, and dragging
        /// that moves or resizes every selected node.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The previous hover pin is kept so that the tooltip only changes when the hovered pin
            // changes, not on every pixel.
            NodeDesignerPin tmpPinOver = this.pinOver;

            this.pinOver = null;
            // With other buttons held, no pin counts as hovered.
            if (e.Button == MouseButtons.None || e.Button == MouseButtons.Left)
            {
                pinOver = FindPinAtPoint(e.Location);
            }

            if (e.Button == MouseButtons.None)
            {
                this.topOver = false;
                this.bottOver = false;
                this.leftOver = false;
                this.rightOver = false;
            }

            if (tmpPinOver != this.pinOver)
            {
                if (pinOver != null)
                {
                    // No tooltip appears during a resize or a left drag; otherwise it shows the
                    // pin info and, for readable properties, the live value.
                    if (!this.borderMouseDown && e.Button != MouseButtons.Left)
                    {
                        this.Cursor = Cursors.Hand;

                        Point ptTip = PointToScreen(pinOver.pos);
                        string str = pinOver.info;

                        if (pinOver.type == NodeDesignerPinType.Property)
                        {
                            PropertyInfo pi = pinOver.node.GetType().GetProperty(pinOver.name);
                            if (pi.CanRead)
                            {
                                object pivalue = pi.GetValue(pinOver.node);
                                if (pivalue != null)
                                {
                                    // List values show the element type name and count; empty
                                    // lists are reported as empty, and other values show their
                                    // ToString text with the property type's namespace removed.
                                    if (pivalue.GetType().GetInterface("IList") != null)
                                    {
                                        IList list = (IList)pivalue;
                                        if (list.Count > 0)
                                        {
                                            Type[] typeArgs = list.GetType().GetGenericArguments();
                                            if (typeArgs.Length > 0)
                                            {
                                                str += "\n<b>Type: </b> List(" + list.GetType().GetGenericArguments().Single().Name + "\nCount: " + list.Count;
                                            }
                                        }
                                        else
                                        {
                                            str += "\n<b>Value: </b> Empty List";
                                        }
                                    }
                                    else
                                    {
                                        str += "\n<b>Value: </b>" + pivalue.ToString().Replace(pi.PropertyType.Namespace, "").TrimStart('.');
                                    }
                                }
                                else
                                {
                                    str += "\n<b>Value: </b>Null";
                                }
                            }
                        }
                        this.toolTipController.ShowHint(str, pinOver.name, ptTip);
                    }
                }
                else
                {
                    this.toolTipController.HideHint();
                }
            }

            ProgramDesignerControl pdc = ((NodeDesigner)this.node.designer).programDesignerControl;

            // While a connection is being dragged from a pin other than the hovered one, the move
            // is converted to canvas coordinates by adding this control's offset and handed to the
            // program control. Move and resize are skipped.
            if (e.Button == MouseButtons.Left && pdc.connSourcePin != null && pdc.connSourcePin != this.pinOver)
            {
                Point oPoint = e.Location;
                oPoint.X += this.Left;
                oPoint.Y += this.Top;
                pdc.NodesControlMouseMove(new MouseEventArgs(e.Button, e.Clicks, oPoint.X, oPoint.Y, e.Delta));
                return;
            }

            if (!this.isSelected)
                return;

            // Hover cursor on a selected, resizable node: inside inPath means move, and the band
            // between inPath and cPath is checked against the edge rectangles, each allowed only
            // if its axis is not locked.
            if (e.Button == MouseButtons.None && !this.lockSize && this.pinOver == null)
            {
                bool isOnIn = this.inPath.IsVisible(e.Location);
                bool isOnOut = false;
                if (!isOnIn)
                {
                    isOnOut = this.cPath.IsVisible(e.Location);
                }
                if (isOnIn)
                {
                    this.Cursor = Cursors.SizeAll;
                }
                else if (isOnOut)
                {
                    this.topOver = this.topRect.Contains(e.Location) && !this.lockHeight;
                    this.bottOver = this.bottRect.Contains(e.Location) && !this.lockHeight;
                    this.leftOver = this.leftRect.Contains(e.Location) && !this.lockWidth;
                    this.rightOver = this.rightRect.Contains(e.Location) && !this.lockWidth;
                    // Corners are tested before single edges so that a point in two bands gets a
                    // diagonal cursor: top-left and bottom-right give NWSE, the other two give
                    // NESW.
                    if (this.topOver && this.leftOver)
                    {
                        this.Cursor = Cursors.SizeNWSE;
                    }
                    else if (this.topOver && this.rightOver)
                    {
                        this.Cursor = Cursors.SizeNESW;
                    }
                    else if (this.bottOver && this.leftOver)
                    {
                        this.Cursor = Cursors.SizeNESW;
                    }
                    else if (this.bottOver && this.rightOver)
                    {
                        this.Cursor = Cursors.SizeNWSE;
                    }
                    else if (this.topOver || this.bottOver)
                    {
                        this.Cursor = Cursors.SizeNS;
                    }
                    else if (this.leftOver || this.rightOver)
                    {
                        this.Cursor = Cursors.SizeWE;
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
            else if (e.Button == MouseButtons.Left && this.pinOver == null)
            {
                if (this.borderMouseDown && !this.lockSize)
                {

                    // The offset is press position minus current position. Dragging the right edge
                    // 20 pixels right gives X = -20, so the width grows by 20. Dragging the top
                    // edge 10 pixels up gives Y = 10, so Y drops by 10 and the height grows by 10.
                    Point mouseoffset = new Point(this.borderMouseDownPos.X - Cursor.Position.X, this.borderMouseDownPos.Y - Cursor.Position.Y);
                    // The edge flags of this control decide which sides change, but they are
                    // applied to every selected node that is not locked, each from its own
                    // recorded rectangle.
                    foreach (Node anode in pdc.selectedNodes)
                    {
                        NodeDesignerControl ndc = (NodeDesignerControl)anode.designer.control;

                        if (!ndc.lockSize)
                        {
                            if (this.topOver && !ndc.lockHeight)
                            {
                                anode.designerData.bounds.Y = ndc.borderMouseDownRect.Y - mouseoffset.Y;
                                anode.designerData.bounds.Height = ndc.borderMouseDownRect.Height + mouseoffset.Y;
                            }
                            if (this.bottOver && !ndc.lockHeight)
                            {
                                anode.designerData.bounds.Height = ndc.borderMouseDownRect.Height - mouseoffset.Y;
                            }
                            if (this.leftOver && !ndc.lockWidth)
                            {
                                anode.designerData.bounds.X = ndc.borderMouseDownRect.X - mouseoffset.X;
                                anode.designerData.bounds.Width = ndc.borderMouseDownRect.Width + mouseoffset.X;
                            }
							if (this.rightOver && !ndc.lockWidth)
							{
								anode.designerData.bounds.Width = ndc.borderMouseDownRect.Width - mouseoffset.X;
							}
							// Resized nodes are held at least 15 pixels from the left and 10 from
							// the top of the canvas.
							if (anode.designerData.bounds.X < 15)
								anode.designerData.bounds.X = 15;
                            if (anode.designerData.bounds.Y < 10)
                                anode.designerData.bounds.Y = 10;
                            // The minimum width grows with corner radius and pin count. For radius
                            // 5 with 3 inputs and 2 outputs, Misc.LargetValue gets 3 and 2 and the
                            // width floor is 15 + 10 + 3*10 = 55. The height floor is radius*3 +
                            // 20, here 35.
                            int minWidth = anode.designerData.cornerRadius * 3 + 10 + Misc.LargetValue(ndc.pinsInput.Count, ndc.pinsOutput.Count) * 10;
                            if (anode.designerData.bounds.Width < minWidth)
                                anode.designerData.bounds.Width = minWidth;
                            if (anode.designerData.bounds.Height < anode.designerData.cornerRadius * 3 + 20)
                                anode.designerData.bounds.Height = anode.designerData.cornerRadius * 3 + 20;

                            // designerSizing makes sure OnDesignerBeginSizing fires only once per
                            // drag; OnMouseUp clears it.
                            if (!this.node.designerSizing)
                            {
                                this.node.designerSizing = true;
                                this.node.OnDesignerBeginSizing();
							}

							// A container node hides its inner designer area while being resized;
							// OnMouseUp makes it visible again.
							if (this.node is NodeContainer)
							{
								((NodeContainer)this.node).nodeDesigner.nodeDesignerControl.desContainer.Visible = false;
							}
							// Setting Location and Size triggers the change handlers, which write
							// the bounds back and rebuild paths and pins.
							ndc.Location = anode.designerData.bounds.Location;
							ndc.Size = anode.designerData.bounds.Size;
							ndc.Invalidate();
                        }
                    }
                }
                else
                {
                    // Move: every selected node shifts by the same screen offset from its own
                    // recorded rectangle and is kept at least 13 pixels from the left and 10 from
                    // the top.
                    if (this.isSelected)
                    {

                        Point mouseoffset = new Point(this.mouseDownPos.X - Cursor.Position.X, this.mouseDownPos.Y - Cursor.Position.Y);
                        this.node.designerData.bounds.X = this.borderMouseDownRect.X - mouseoffset.X;
                        this.node.designerData.bounds.Y = this.borderMouseDownRect.Y - mouseoffset.Y;
                        if (this.node.designerData.bounds.X < 13)
                            this.node.designerData.bounds.X = 13;
                        if (this.node.designerData.bounds.Y < 10)
                            this.node.designerData.bounds.Y = 10;

                        this.Location = this.node.designerData.bounds.Location;

                        foreach (Node anode in pdc.selectedNodes)
                        {
                            if (anode != this.node)
                            {
                                NodeDesignerControl ndc = (NodeDesignerControl)anode.designer.control;
                                anode.designerData.bounds.X = ndc.borderMouseDownRect.X - mouseoffset.X;
                                anode.designerData.bounds.Y = ndc.borderMouseDownRect.Y - mouseoffset.Y;
                                if (anode.designerData.bounds.X < 13)
                                    anode.designerData.bounds.X = 13;
                                if (anode.designerData.bounds.Y < 10)
                                    anode.designerData.bounds.Y = 10;
                                ndc.Location = anode.designerData.bounds.Location;
                            }
                        }
                        ((NodeDesigner)this.node.designer).programDesignerControl.programNodesControl.UpdatePreview();
                    }
                }

                // Connection lines are drawn by a separate control, so it is repainted after any
                // drag of a selected node.
                if (this.isSelected)
                {
                    ((NodeDesigner)this.node.designer).programDesignerControl.programNodesControl.connsControl.Invalidate();
                }
            }
        }

        /// <summary>
        /// Records the starting bounds and cursor position for this node and every other selected
        /// node, then either starts a connection from a pin, arms resizing, focuses, or disconnects
        /// a pin on a right press.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Screen coordinates from Cursor.Position are used so that offsets stay correct while
            // the control itself moves under the mouse.
            this.borderMouseDownRect = this.node.designerData.bounds;
            this.borderMouseDownPos = Cursor.Position;
            this.mouseLeftDown = (e.Button == MouseButtons.Left);

            ProgramDesignerControl pdc = ((NodeDesigner)this.node.designer).programDesignerControl;

            // Presses outside a pin also reach the program control's mouse-down handler.
            if(this.pinOver == null)
                pdc.NodesControlMouseDown(e);

            foreach (Node anode in pdc.selectedNodes)
            {
                if (anode != this.node)
                {
                    NodeDesignerControl ndc = (NodeDesignerControl)anode.designer.control;
                    ndc.borderMouseDownRect = anode.designerData.bounds;
                    ndc.borderMouseDownPos = Cursor.Position;
                    ndc.mouseDownPos = Cursor.Position;
                    // Other selected nodes never resize on their own; they follow this node's edge
                    // flags.
                    ndc.borderMouseDown = false;
                }
            }

            this.mouseDownPos = Cursor.Position;
            this.mouseDownPin = null;

            if (e.Button == MouseButtons.Left)
            {
                this.toolTipController.HideHint();

                if (this.pinOver != null)
                {
                    this.mouseDownPin = this.pinOver;
                    this.borderMouseDown = false;
                    // The program designer is told which pin was pressed before the repaint, so
                    // the repaint can reflect the pins that can accept a connection.
                    this.node.program.designer.UpdateAvailableConnPins(pinOver);
                    pdc = ((NodeDesigner)this.node.designer).programDesignerControl;
                    pdc.Invalidate(true);
                    this.Cursor = Cursors.Cross;
                    // A connection only starts if none is in progress. A short description of the
                    // source pin is stored for the temporary line, and that line starts disabled.
                    if (pdc.connSourcePin == null)
                    {
                        pdc.connSourcePin = this.mouseDownPin;
                        string connInfo;
                        if (pdc.connSourcePin.pinType != null)
                        {
                            connInfo = pdc.connSourcePin.type + "(" + pdc.connSourcePin.name + ", " + pdc.connSourcePin.pinType.Name + ")";
                            pdc.programNodesControl.connsControl.tempConnInfo = connInfo;
                        }
                        else
                        {
                            connInfo = pdc.connSourcePin.type + "(" + pdc.connSourcePin.name + ")";
                            pdc.programNodesControl.connsControl.tempConnInfo = connInfo;
                        }
                        pdc.programNodesControl.connsControl.tempConnEnabled = false;
                    }
                }
                else if (this.isSelected)
                {
                    // Resizing is armed only if the press lands in an edge band of a node that is
                    // already selected; otherwise the drag moves it.
                    if (this.topOver | this.bottOver | this.leftOver | this.rightOver)
                    {
                        this.borderMouseDown = true;
                    }
                }
                else
                {
                    this.Focus();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right-clicking a pin removes the connections of that property on the matching
                // side of the node.
                if (this.pinOver != null)
                {
                    if (this.pinOver.isOutput)
                    {
                        this.node.DisconnectOutProperty(this.pinOver.name);
                    }
                    else
                    {
                        this.node.DisconnectInProperty(this.pinOver.name);
                    }
                    pdc = ((NodeDesigner)this.node.designer).programDesignerControl;
                    pdc.Invalidate(true);
                }
            }

            this.Invalidate();
        }

        /// <summary>
        /// Ends any sizing, finishes a pending connection drop, updates the selection and records
        /// new starting bounds for the other selected nodes.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.borderMouseDown = false;

            // The end-of-sizing notification is sent on every button release, whether or not a
            // resize happened.
            this.node.designerSizing = false;
            this.node.OnDesignerEndSizing();

			if (this.node is NodeContainer)
			{
				((NodeContainer)this.node).nodeDesigner.nodeDesignerControl.desContainer.Visible = true;
			}

            if (e.Button == MouseButtons.Left)
            {
                this.mouseLeftDown = false;
                ProgramDesignerControl pdc = ((NodeDesigner)this.node.designer).programDesignerControl;
                // The drop is passed to the program control in canvas coordinates, and the source
                // pin is cleared so the next press can start a new connection.
                if (pdc.connSourcePin != null)
                {
                    Point oPoint = PointToClient(Cursor.Position); // Mono reports a captured release over another control at a wrong Y
                    oPoint.X += this.Left;
                    oPoint.Y += this.Top;
                    pdc.NodesControlMouseUp(new MouseEventArgs(e.Button, e.Clicks, oPoint.X, oPoint.Y, e.Delta));
                    pdc.connSourcePin = null;
                }

                if (this.isSelected)
                {
                    // Ctrl alone, with no Alt or Shift, removes an already selected node from the
                    // selection; any other release leaves it selected.
                    if (ProjectDesignerControl.ctrlDown && !ProjectDesignerControl.altDown && !ProjectDesignerControl.shiftDown)
                    {
                        pdc.selectedNodes.Remove(this.node);
                        this.isSelected = false;
                        this.OnSelectedChanged();
                        this.toolTipController.HideHint();
                        pdc.NodeSelectionChanged();
                        pdc.Invalidate(true);
                    }
                }
                else
                {
                    // An unselected node is selected only if the release is inside its rounded
                    // body. Without modifier keys it replaces the current selection; with any
                    // modifier it is added to it.
                    if (this.cPath.IsVisible(e.Location))
                    {
                        if (!ProjectDesignerControl.ctrlDown && !ProjectDesignerControl.altDown && !ProjectDesignerControl.shiftDown)
                        {
                            pdc.DeselectAll();
                        }
                        pdc.selectedNodes.Add(this.node);
                        this.isSelected = true;
                        this.OnSelectedChanged();
                        pdc.NodeSelectionChanged();
                        pdc.Invalidate(true);
                    }
                }
                
                // Fresh starting bounds are recorded for the other selected nodes so the next drag
                // starts from where they are now.
                foreach (Node anode in pdc.selectedNodes)
                {
                    if (anode != this.node)
                    {
                        NodeDesignerControl ndc = (NodeDesignerControl)anode.designer.control;
                        ndc.borderMouseDownRect = anode.designerData.bounds;
                        ndc.borderMouseDownPos = Cursor.Position;
                        ndc.mouseDownPos = Cursor.Position;
                        ndc.borderMouseDown = false;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the tooltip controller and sets the default grey background, Tahoma font and
        /// white text. The colour setters create the brushes that the rest of the class relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.SuspendLayout();
            // 
            // toolTipController
            // 
            this.toolTipController.AllowHtmlText = true;
            this.toolTipController.ShowShadow = false;
            this.toolTipController.ToolTipStyle = DevExpress.Utils.ToolTipStyle.Windows7;
            this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            this.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ForeColor = System.Drawing.Color.White;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
