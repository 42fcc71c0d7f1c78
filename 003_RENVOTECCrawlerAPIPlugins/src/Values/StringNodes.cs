/*
 * Provides the string value node, whose value lives only in the text editor's Text, with no
 * separate field. Typed text is committed when the editor validates, which writes Value and
 * announces it. A link on the Value input disables and greys both editors. StringNode is the
 * concrete node carrying the NodeInfo attribute and adds nothing to the base.
 */
using System;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Plugins.Values.Controls;
using System.Drawing;
using System.Windows.Forms;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Utils;

namespace RENVOTEC.Crawler.API.Plugins.Values
{
    public class StringNodeBase : NodeContainer
    {
        protected internal StringEditUserControl valControl;
        /// <summary>
        /// Records whether the Value input has a link, even before a designer exists;
        /// UpdateDesignerControls reads it.
        /// </summary>
        protected internal Boolean valuePinConnected = false;

        public StringNodeBase(Program program)
            : base(program)
        {
            valControl = new StringEditUserControl();
            Control = valControl;
            InitValueControl();
        }

        protected virtual void InitValueControl()
        {
            // The control has ValidateOnEnterKey set, so pressing Enter as well as leaving the
            // field commits the text.
            valControl.valueTextEdit.Validated += new EventHandler(valueTextEdit_Validated);
        }

        void valueTextEdit_Validated(object sender, EventArgs e)
        {
            // Text already equals itself here, so the setter skips the write but still announces
            // the change.
            Value = valControl.valueTextEdit.Text;
        }
        protected virtual void UpdateDesignerControls()
        {
            if (valuePinConnected)
            {
                valControl.Enabled = false;
                valControl.valueTextEdit.BackColor = Misc.InterpolateColor(0.5f, designer.Control.BackColor, Color.Gray);
                // The memo editor gets the same colors so both editors stay matched.
                valControl.valueMemoEdit.BackColor = valControl.valueTextEdit.BackColor;
                valControl.valueTextEdit.Properties.Appearance.ForeColor = Color.White;
                valControl.valueMemoEdit.Properties.Appearance.ForeColor = Color.White;
            }
            else
            {
                valControl.Enabled = true;
                valControl.valueTextEdit.BackColor = Color.White;
                valControl.valueMemoEdit.BackColor = Color.White;
                valControl.valueTextEdit.Properties.Appearance.ForeColor = Color.Black;
                valControl.valueMemoEdit.Properties.Appearance.ForeColor = Color.Black;
            }
        }
        public override void OnInputPinConnected(string name)
        {
            base.OnInputPinConnected(name);
            if (name == "Value")
            {
                valuePinConnected = true;
                if (designer != null)
                {
                    UpdateDesignerControls();
                }
            }
        }

        public override void OnInputPinDisconnected(string name)
        {
            base.OnInputPinDisconnected(name); 
            if (name == "Value")
            {
                valuePinConnected = false;
                if (designer != null)
                {
                    UpdateDesignerControls();
                }
            }
        }

        public override void CreateDesigner()
        {
            // Set before base.CreateDesigner so the base sees this padding.
            padd = new Padding(8, 22, 8, 8);
            base.CreateDesigner();
            designer.Control.BackColor = Color.DarkGreen;
            NodeDesignerControl cntr = (NodeDesignerControl)this.designer.Control;
            UpdateDesignerControls();
            cntr.TitlePositionAdjust = new Point(-6, -4);
            // The setter always notifies, so this publishes the current text, at first the
            // control's default "test", once the designer exists.
            Value = Value;
        }

        [NodePropertyPin(NodePinDirection.Auto, false)]
        public String Value
        {
            get
            {
                return valControl.valueTextEdit.Text;
            }
            set
            {
                // Only differing text is written, but the notification below runs on every write.
                if (valControl.valueTextEdit.Text != value)
                {
                    valControl.valueTextEdit.Text = value;
                }
                NotifyPropertyChange("Value");
            }
        }
    }
    [NodeInfo("String", typeof(StringNode), Category = "Values", Description = "String Value", DefaultWidth = 150, DefaultHeight = 60, LockHeight = true)]
    public class StringNode : StringNodeBase
    {
        public StringNode(Program program)
            : base(program)
        {
        }
    }
}
