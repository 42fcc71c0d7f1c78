/*
 * Turns whatever object arrives on the Value input into text on the ValueString output. Each write
 * to Value stores the object and sets ValueString from the object's ToString, or to an empty
 * string when the object is null. Each ValueString write raises a change notice.
 */
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Designers.Controls;

namespace RENVOTEC.Crawler.API.Plugins.Values {
    [NodeInfo("AsString", typeof(AsStringNode), Category = "Values", DefaultWidth = 80, DefaultHeight = 40, LockSize = true)]
    public class AsStringNode : Node {
        string valStr = "";
        object val = null;
        
        public AsStringNode(Program program)
            : base(program) {
        }

        public override void CreateDesigner() {
            base.CreateDesigner();
            designer.Control.BackColor = System.Drawing.Color.DarkGreen;
        }

        [NodePropertyPin(NodePinDirection.Input)]
        public object Value {
            get {
                return val;
            }
            set {
                val = value;
                if (val != null) {
                    ValueString = val.ToString();
                }
                else {
                    ValueString = "";
                }
            }
        }

        [NodePropertyPin(NodePinDirection.Output)]
        public string ValueString {
            get {
                return valStr;
            }
            // The internal setter lets only code in this assembly, such as the Value setter, push
            // text. It raises the notice even when the text is unchanged.
            internal set {
                valStr = value;
                NotifyPropertyChange("ValueString");
            }
        }
    }
}
