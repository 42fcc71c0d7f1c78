/*
 * Wraps a NodeTypePickUserControl in a borderless, topmost form with a dark grey background that
 * stays out of the taskbar; the picker fills the whole client area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RENVOTEC.Crawler.API.Designers.Controls.Forms
{
    public class NodeTypePickForm : Form
    {
        /// <summary>
        /// Control NodeTypePickUserControl...
        /// </summary>
        public NodeTypePickUserControl nodeTypePickUserControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public NodeTypePickForm()
        {
            // With StartPosition set to Manual, the caller must set Location before showing the
            // form.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nodeTypePickUserControl = new NodeTypePickUserControl();
            this.SuspendLayout();
            this.nodeTypePickUserControl.BackColor = System.Drawing.Color.Transparent;
            this.nodeTypePickUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nodeTypePickUserControl.Location = new System.Drawing.Point(0, 0);
            this.nodeTypePickUserControl.Name = "nodeTypePickUserControl";
            this.nodeTypePickUserControl.Size = new System.Drawing.Size(324, 338);
            this.nodeTypePickUserControl.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(88, 88, 88);
            this.ClientSize = new System.Drawing.Size(324, 338);
            this.Controls.Add(this.nodeTypePickUserControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "NodeTypePickForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "NodeTypePickForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
