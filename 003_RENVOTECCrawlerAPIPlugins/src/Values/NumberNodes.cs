/*
 * Defines the two numeric value nodes, single-precision and integer, each storing its value in
 * cvalue and mirroring it into the shared spin editor. Writing Value updates the editor and
 * announces the change. An edit in the editor comes back through OnValueChanged into Value, and
 * the equality guard ends that round trip.
 */
using System;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Plugins.Values.Controls;
using RENVOTEC.Crawler.API.Utils;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace RENVOTEC.Crawler.API.Plugins.Values
{
    [NodeInfo("Number (Float)", typeof(NumberFloatNode), Category = "Values", Description = "Integer Value", DefaultWidth = 150, DefaultHeight = 60, LockHeight = true)]
    public class NumberFloatNode : NumberNodeBase<Single> // was Int32, copied from the Integer node: it rounded every value
    {
        Single cvalue = 0;

        public NumberFloatNode(Program program) : base(program) {}

        protected override void InitValueControl()
        {
            base.InitValueControl();
            valControl.valueSpinEdit.Properties.IsFloatValue = true;
            valControl.valueSpinEdit.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            // n4 shows and edits four decimal places, so 1.23456 appears as 1.2346.
            valControl.valueSpinEdit.Properties.DisplayFormat.FormatString = "n4";
            valControl.valueSpinEdit.Properties.EditFormat.FormatType = FormatType.Numeric;
            valControl.valueSpinEdit.Properties.EditFormat.FormatString = "n4";
        }
        protected override void OnValueChanged()
        {
            base.OnValueChanged();
            Value = Convert.ToSingle(valControl.valueSpinEdit.Value);
        }
        
        [NodePropertyPin(NodePinDirection.Auto, false)]
        public override Single Value
        {
            get
            {
                return cvalue;
            }
            set
            {
                if (cvalue != value)
                {
                    cvalue = value;
                    // The float goes through decimal, which keeps about seven significant digits
                    // of a float.
                    valControl.valueSpinEdit.Value = (decimal)cvalue;
                    
                    NotifyPropertyChange("Value");
                }
            }
        }
    }

    [NodeInfo("Number (Integer)", typeof(NumberIntNode), Category = "Values", Description = "Integer Value", DefaultWidth = 150, DefaultHeight = 60, LockHeight = true)]
    public class NumberIntNode : NumberNodeBase<Int32>
    {
        Int32 cvalue = 0;

        public NumberIntNode(Program program) : base(program) {}
        protected override void OnValueChanged()
        {
            base.OnValueChanged();
            // Convert.ToInt32 rounds a decimal to the nearest integer, with halves going to even:
            // 2.5 gives 2 and 3.5 gives 4.
            Value = Convert.ToInt32(valControl.valueSpinEdit.Value);
        }
        
        [NodePropertyPin(NodePinDirection.Auto, false)]
        public override Int32 Value
        {
            get
            {
                return cvalue;
            }
            set    
            {
                // Only a real change writes the editor and notifies, which also stops the editor's
                // echo from looping.
                if (cvalue != value)
                {
                    cvalue = value;
                    valControl.valueSpinEdit.Value = (decimal)cvalue;
                    NotifyPropertyChange("Value");
                }
            }
        }

    }
}
