/*
 * Hosts a NodeTypePickUserControl in a borderless, topmost DevExpress form that its caller places.
 * When the form loses activation, for example when the user clicks another window, the Deactivate
 * handler asks the picker to hide through OnDoHide, so hiding is driven by the picker rather than
 * by the form itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RENVOTEC.Crawler.API.Designers.Controls.Forms
{
    public class NodeTypePickXtraForm : XtraForm
    {
        /// <summary>
        /// Control NodeTypePickUserControl...
        /// </summary>
        internal NodeTypePickUserControl nodeTypePickUserControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public NodeTypePickXtraForm()
        {
            InitializeComponent();
        }

        #region Deactivate...

        /// <summary>
        /// Hides the NodeTypePickXtraForm
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NodeTypePickXtraForm_Deactivate(object sender, EventArgs e)
        {
            // hide the form
            nodeTypePickUserControl.OnDoHide();
        }

        #endregion

        #region Leave...

        /// <summary>
        /// Leaves the NodeTypePickXtraForm
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NodeTypePickXtraForm_Leave(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases components only on explicit disposal; base.Dispose then disposes the docked
            // picker along with the other child controls.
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
            this.nodeTypePickUserControl.Size = new System.Drawing.Size(274, 306);
            this.nodeTypePickUserControl.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 306);
            this.Controls.Add(this.nodeTypePickUserControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "NodeTypePickXtraForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "NodeTypePickXtraForm";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.NodeTypePickXtraForm_Deactivate);
            this.Leave += new System.EventHandler(this.NodeTypePickXtraForm_Leave);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
