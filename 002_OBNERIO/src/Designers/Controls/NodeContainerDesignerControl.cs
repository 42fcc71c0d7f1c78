using System.Windows.Forms;
using RENVOTEC.Crawler.API.Model;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    /// <summary>
    /// Visual representation of a generic container of visual elements.
    /// </summary>
    public class NodeContainerDesignerControl : NodeDesignerControl
    {
        /// <summary>
        /// Fine control over the container control
        /// </summary>
        internal NodeDesignerControlContainer desContainer;
        /// <summary>
        /// Default padding.
        /// </summary>
        internal Padding contPadding = new Padding(20);

        /// <summary>
        /// Initializes a new instance of NodeContainerDesignerControl.
        /// </summary>
        /// <param name="node">Node to associate the control with.</param>
        public NodeContainerDesignerControl(Node node) : base(node) { }
        /// <summary>	
        /// Gets the container for the nested controls.	
        /// </summary>	
        public NodeDesignerControlContainer DesignerContainer { get { return desContainer; } }
        /// <summary>
        /// Gets or sets container visibility
        /// </summary>
        public virtual bool ContainerVisible
        {
            // desContainer is created in Init, which the base constructor calls, so it exists once
            // construction has finished.
            get { return desContainer.Visible; }
            set { desContainer.Visible = value; }
        }
        /// <summary>
        /// Gets or sets padding for the container
        /// </summary>
        public virtual Padding ContainerPadding
        {
            get { return contPadding; }
            set
            {
                contPadding = value;
                // The container fills the client area inset by the padding. With a 200x150 client
                // and padding 20, it sits at (20,20) and is 160x110.
                desContainer.Location = new System.Drawing.Point(contPadding.Left, contPadding.Top);
                desContainer.Size = new System.Drawing.Size(ClientRectangle.Width - contPadding.Horizontal, ClientRectangle.Height - contPadding.Vertical);
            }
        }
        // Mono clamps the container's negative size while this control is still empty, which spoils its anchoring: lay it out again on resize
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            if (desContainer != null)
                ContainerPadding = contPadding;
        }
        /// <summary>
        /// Inits the control.
        /// </summary>
        protected override void Init()
        {
            showTitle = true;
            titleTop = true;
            base.Init();

            // Nested node controls are added to this child control, not to the node control
            // itself.
            desContainer = new NodeDesignerControlContainer(this);
            Controls.Add(desContainer);
            desContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            desContainer.BackColor = Color.FromArgb(20, Color.DarkGreen);
            // Goes through the property rather than the field so that the container is positioned
            // and sized now. The field already holds 20, so setting only the field would leave it
            // unlaid.
            ContainerPadding = new Padding(20);
        }
    }
}
