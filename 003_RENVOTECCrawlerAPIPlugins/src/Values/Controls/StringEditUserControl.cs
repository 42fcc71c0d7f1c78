/*
 * Holds the text editors for string nodes: a single-line TextEdit and a hidden multi-line
 * MemoEdit, both docked to fill the 2-pixel padded area, so only the visible one shows.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RENVOTEC.Crawler.API.Plugins.Values.Controls
{
    public class StringEditUserControl : UserControl
    {
        internal DevExpress.XtraEditors.TextEdit valueTextEdit;
        internal DevExpress.XtraEditors.MemoEdit valueMemoEdit;
        private System.ComponentModel.IContainer components = null;

        public StringEditUserControl()
        {
            InitializeComponent();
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
            this.valueTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.valueMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.valueTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueMemoEdit.Properties)).BeginInit();
            this.SuspendLayout();
            this.valueTextEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valueTextEdit.EditValue = "test";
            this.valueTextEdit.Location = new System.Drawing.Point(2, 2);
            this.valueTextEdit.Name = "valueTextEdit";
            this.valueTextEdit.Properties.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.valueTextEdit.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 11.25F);
            this.valueTextEdit.Properties.Appearance.Options.UseBorderColor = true;
            this.valueTextEdit.Properties.Appearance.Options.UseFont = true;
            this.valueTextEdit.Properties.AutoHeight = false;
            this.valueTextEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.valueTextEdit.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.valueTextEdit.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.valueTextEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.valueTextEdit.Properties.ValidateOnEnterKey = true;
            this.valueTextEdit.Size = new System.Drawing.Size(270, 92);
            this.valueTextEdit.TabIndex = 0;
            this.valueMemoEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valueMemoEdit.Location = new System.Drawing.Point(2, 2);
            this.valueMemoEdit.Name = "valueMemoEdit";
            this.valueMemoEdit.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.valueMemoEdit.Properties.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.valueMemoEdit.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.valueMemoEdit.Properties.Appearance.Options.UseBackColor = true;
            this.valueMemoEdit.Properties.Appearance.Options.UseBorderColor = true;
            this.valueMemoEdit.Properties.Appearance.Options.UseFont = true;
            this.valueMemoEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.valueMemoEdit.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.valueMemoEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.valueMemoEdit.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.valueMemoEdit.Properties.WordWrap = false;
            this.valueMemoEdit.Size = new System.Drawing.Size(270, 92);
            this.valueMemoEdit.TabIndex = 1;
            this.valueMemoEdit.Visible = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.valueMemoEdit);
            this.Controls.Add(this.valueTextEdit);
            this.Name = "StringEditUserControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(274, 96);
            ((System.ComponentModel.ISupportInitialize)(this.valueTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueMemoEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
