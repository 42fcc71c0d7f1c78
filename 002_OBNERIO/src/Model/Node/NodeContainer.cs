/*
 * A node that hosts one WinForms control and moves it between the node's own form and its
 * designer's container as the designer is created and destroyed. The Control setter docks the
 * control to fill and places it in whichever host exists at that moment, and CreateDesigner and
 * DestroyDesigner move it across.
 */
using RENVOTEC.Crawler.API.Designers;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Designers.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RENVOTEC.Crawler.API.Model
{
    public class NodeContainer : Node
    {
        internal NodeContainerDesigner nodeDesigner;
        private Control cont;

        /// <summary>
        /// Four-pixel padding handed to the designer container in CreateDesigner.
        /// </summary>
        protected internal Padding padd = new Padding(4);

        public NodeContainer(Program program) : base(program)
        {
            nodeForm = new NodeForm(this);
        }

        [Browsable(false)]
        public Control Control
        {
            get
            {
                return cont;
            }
            set
            {
                cont = value;
                // Assigning null only clears the field.
                if (cont != null)
                {
                    cont.Dock = DockStyle.Fill;
                    if (nodeDesigner != null)
                    {
                        nodeDesigner.ContainerControl.DesignerContainer.Controls.Add(cont);
                    }
                    else
                    {
                        nodeForm.Controls.Add(cont);
                    }
                }
            }
        }

        public override void CreateDesigner()
        {
            nodeDesigner = new NodeContainerDesigner(this);
            this.designer = nodeDesigner;
            nodeDesigner.Control.BackColor = Color.DarkOliveGreen;
            nodeDesigner.ContainerControl.ContainerPadding = padd;
            if (cont != null)
            {
                // Removed from the form first, then shown inside the designer container while
                // designing.
                nodeForm.Controls.Remove(cont);
                nodeDesigner.ContainerControl.DesignerContainer.Controls.Add(cont);
            }
        }

        public override void DestroyDesigner()
        {
            // Base teardown runs first; adding the control to the form's Controls also detaches it
            // from the discarded designer container, since a WinForms control has one parent.
            base.DestroyDesigner();
            nodeDesigner = null;
            if (cont != null)
                nodeForm.Controls.Add(cont);
        }
    }
}
