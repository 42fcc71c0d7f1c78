/*
 * Provides the numeric editor that fills a number node's body: a DevExpress SpinEdit docked over
 * the whole control. Left-clicking it selects the owning node's designer control. Holding the
 * middle button on a selected node starts a drag in which vertical mouse travel changes the value
 * until the button is released. The drag state lives in mdPos and mouseScrolling, set on
 * MouseDown, read on MouseMove and cleared on MouseUp.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RENVOTEC.Crawler.API.Designers.Controls;
using DevExpress.XtraEditors.Controls;
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Plugins.Values.Controls
{
    public class NumberEditUserControl : UserControl
    {
        /// <summary>
        /// Owning node; the mouse handlers read node.Designer.Control, so they need the constructor
        /// that takes a Node.
        /// </summary>
        internal Node node;
        internal DevExpress.XtraEditors.SpinEdit valueSpinEdit;
        /// <summary>
        /// Screen position where the middle-button drag began; the cursor is put back here after
        /// each applied step.
        /// </summary>
        Point mdPos = new Point();
        Boolean mouseScrolling = false;
        private System.ComponentModel.IContainer components = null;

        public NumberEditUserControl()
        {
            InitializeComponent();
        }
        public NumberEditUserControl(Node node)
        {
            this.node = node;
            InitializeComponent();
        }

        private void valueSpinEdit_MouseDown(object sender, MouseEventArgs e)
        {
            NodeDesignerControl ctrl = (NodeDesignerControl)node.Designer.Control;
            if (e.Button == MouseButtons.Left)
            {
                if (!ctrl.IsSelected)
                {
                    ctrl.DoSelect();
                }
            }
            if (e.Button == MouseButtons.Middle)
            {
                if(ctrl.IsSelected)
                {
                    mdPos = Cursor.Position;
                    mouseScrolling = true;
                }
            }
        }
        private void valueSpinEdit_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                if (mouseScrolling)
                {
                    // The offset is anchor minus current position, so moving the mouse up gives a
                    // positive Y and raises the value.
                    Point df = new Point(mdPos.X - Cursor.Position.X, mdPos.Y - Cursor.Position.Y);
                    if (df.X != 0 || df.Y != 0)
                    {
                        if (valueSpinEdit.Properties.IsFloatValue)
                        {
                            // Float editors change by df.Y / 100, so 25 pixels up adds 0.25; the
                            // sum is computed in float before going back to decimal.
                            valueSpinEdit.Value = Convert.ToDecimal(Convert.ToSingle(valueSpinEdit.Value) + ((float)df.Y / 100));
                        }
                        else
                        {
                            // Integer division by 3 makes three pixels one step: 7 pixels up adds
                            // 2, while 2 pixels adds nothing.
                            valueSpinEdit.Value = valueSpinEdit.Value + (decimal)(df.Y / 3);
                        }
                        if (valueSpinEdit.Properties.IsFloatValue || df.Y / 3 != 0) // else slow moves add up to a step
                            Cursor.Position = mdPos;
                    }
                }
            }
        }
        private void valueSpinEdit_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                if (mouseScrolling)
                {
                    Cursor.Show();
                    mouseScrolling = false;
                }
            }
        }
        private void valueSpinEdit_MouseLeave(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.valueSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.valueSpinEdit.Properties)).BeginInit();
            this.SuspendLayout();
            this.valueSpinEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valueSpinEdit.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.valueSpinEdit.Location = new System.Drawing.Point(0, 0);
            this.valueSpinEdit.Name = "valueSpinEdit";
            this.valueSpinEdit.Properties.Appearance.BorderColor = System.Drawing.Color.Gray;
            this.valueSpinEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.valueSpinEdit.Properties.Appearance.Options.UseBorderColor = true;
            this.valueSpinEdit.Properties.Appearance.Options.UseFont = true;
            this.valueSpinEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.valueSpinEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.valueSpinEdit.Properties.AutoHeight = false;
            this.valueSpinEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.valueSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.valueSpinEdit.Properties.IsFloatValue = false;
            this.valueSpinEdit.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.valueSpinEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.valueSpinEdit.Properties.Mask.EditMask = "N00";
            this.valueSpinEdit.Size = new System.Drawing.Size(165, 31);
            this.valueSpinEdit.TabIndex = 0;
            this.valueSpinEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.valueSpinEdit_MouseDown);
            this.valueSpinEdit.MouseLeave += new System.EventHandler(this.valueSpinEdit_MouseLeave);
            this.valueSpinEdit.MouseMove += new System.Windows.Forms.MouseEventHandler(this.valueSpinEdit_MouseMove);
            this.valueSpinEdit.MouseUp += new System.Windows.Forms.MouseEventHandler(this.valueSpinEdit_MouseUp);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.valueSpinEdit);
            this.Name = "NumberEditUserControl";
            this.Size = new System.Drawing.Size(165, 31);
            ((System.ComponentModel.ISupportInitialize)(this.valueSpinEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
