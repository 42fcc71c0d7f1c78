/*
 * Shares the designer behavior of the numeric value nodes. Each node hosts a NumberEditUserControl
 * as its body, and edits in the spin editor reach the subclass through OnValueChanged, which
 * copies them into Value. Connecting a link to the Value input disables and greys the editor, and
 * disconnecting restores it; the flag is kept even before a designer exists so CreateDesigner can
 * apply it.
 */
using System;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Designers.Controls;
using System.Drawing;
using System.Windows.Forms;
using RENVOTEC.Crawler.API.Plugins.Values.Controls;
using RENVOTEC.Crawler.API.Utils;
using DevExpress.XtraEditors.Controls;

namespace RENVOTEC.Crawler.API.Plugins.Values
{
    public abstract class NumberNodeBase<T> : NodeContainer
    {
        protected internal NumberEditUserControl valControl;
        protected internal Boolean valuePinConnected = false;
        private T curValue;

        public NumberNodeBase(Program program)
            : base(program)
        {
            // The control gets this node so its mouse handlers can select this node's designer.
            valControl = new NumberEditUserControl(this);
            Control = valControl;
            valControl.valueSpinEdit.ValueChanged += new EventHandler(valueSpinEdit_ValueChanged);
            valControl.valueSpinEdit.EditValueChanging += new ChangingEventHandler(valueSpinEdit_EditValueChanging);
            valControl.valueSpinEdit.EditValueChanged += new EventHandler(valueSpinEdit_EditValueChanged);
            // Runs after the handlers are attached, letting a subclass configure the editor, as
            // the float node does for decimals.
            InitValueControl();
        }

        void valueSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        void valueSpinEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
           
        }

        protected virtual void OnValueChanged()
        {
        }

        void valueSpinEdit_ValueChanged(object sender, EventArgs e)
        {
           
        }

        protected virtual void InitValueControl()
        {

        }
        protected virtual void UpdateDesignerControls()
        {
            if (valuePinConnected)
            {
                valControl.Enabled = false;
                // Background is Misc.InterpolateColor at 0.5 between the node's back color and
                // gray; this reads designer.Control, so callers check designer first.
                valControl.valueSpinEdit.BackColor = Misc.InterpolateColor(0.5f, designer.Control.BackColor, Color.Gray);
                valControl.valueSpinEdit.Properties.Appearance.ForeColor = Color.White;
            }
            else
            {
                valControl.Enabled = true;
                valControl.valueSpinEdit.BackColor = Color.White;
                valControl.valueSpinEdit.Properties.Appearance.ForeColor = Color.Black;
            }
        }
        public override void OnInputPinConnected(String name)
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

        public override void OnInputPinDisconnected(String name)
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

        [NodePropertyPin(NodePinDirection.Auto, false)]
        public abstract T Value { get; set; }

        public override void CreateDesigner()
        {
            // Padding is assigned before the base call so it is in place when the base builds the
            // designer.
            padd = new Padding(10, 26, 10, 10);
            base.CreateDesigner();
            this.designer.Control.BackColor = Color.DarkGreen;
            NodeDesignerControl cntr = (NodeDesignerControl)this.designer.Control;
            // Applies the pin state recorded by connections made before the designer existed.
            UpdateDesignerControls();
            cntr.TitlePositionAdjust = new Point(-6, -2);
            Value = Value;
        }
    }
}
