using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    /// <summary>
    /// This control represents the inner container of a node designer control.
    /// </summary>
    public class NodeDesignerControlContainer : ContainerControl
    {
        /// <summary>
        /// Holds the main node designer control
        /// </summary>
        internal NodeContainerDesignerControl nodeDesignerControl;
        /// <summary>
        /// Determines whether the control containing this one will receive the mouse events.
        /// </summary>
        internal bool mouseEnabled = true;
        /// <summary>
        /// Initializes a new instance of NodeDesignerControlContainer.
        /// </summary>
        /// <param name="nodeDesignerControl">The node designer control associated with the container.</param>
        public NodeDesignerControlContainer(NodeContainerDesignerControl nodeDesignerControl)
        {
            nodeDesignerControl = nodeDesignerControl;
            // The style must be set before BackColor becomes Transparent; WinForms rejects a
            // transparent back color on a control without SupportsTransparentBackColor.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            UpdateStyles();
            BackColor = Color.Transparent;

            Enabled = true;

            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            Font = new Font("Tahoma", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));

            ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Gets or sets whether the container will receive mouse events.
        /// </summary>
        public bool MouseEnabled
        {
            get { return mouseEnabled; }
            set { mouseEnabled = value; }
        }

        /// <summary>
        /// Intercepts and filters window messages.
        /// </summary>
        /// <param name="m">Message passed by the system.</param>
        protected override void WndProc(ref Message m)
        {
            // When mouse input is off, only the hit test is answered here; every other message
            // still goes to the base handler.
            if (mouseEnabled)
            {
                base.WndProc(ref m);
            }
            else
            {
                // disable mouse
                if (m.Msg == 0x0084) // WM_NCHITTEST
                {
                    // -1 is HTTRANSPARENT: the system passes the mouse input to the window
                    // underneath in the same thread instead of this container.
                    m.Result = (IntPtr)(-1);
                }
                else
                {
                    base.WndProc(ref m);
                }
            }
        }
    }
}
