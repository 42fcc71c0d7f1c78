/*
 * A generic switch node that outputs one of two inherited values. The Toggle input picks value2
 * when true and value1 when false, and writes the chosen value to Result.
 */
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Plugins.Operators;

namespace RENVOTEC.Crawler.API.Plugins.Values {
    public class SwitchNodeBase<T> : ValuesOperatorNodeBase<T> {
        bool toggleState = false;

        public SwitchNodeBase(Program program)
            : base(program) {
            Name = "Switch";
        }

        public override void CreateDesigner() {
            base.CreateDesigner();
            designer.Control.BackColor = System.Drawing.Color.DarkGreen;
        }

        public override void OnInputPinConnected(string name) {
            base.OnInputPinConnected(name);

            // Reassigning Toggle to itself reruns the selection, so a newly connected input shows
            // up in Result right away. ComputeResult does the same before it returns Result.
            Toggle = Toggle;
        }

        protected internal override T ComputeResult() {
            Toggle = Toggle;
            return Result;
        }

        [NodePropertyPin(NodePinDirection.Input)]
        public bool Toggle {
            get {
                return toggleState;
            }
            set {
                toggleState = value;

                if (toggleState) {
                    Result = value2;
                }
                else {
                    Result = value1;
                }
            }
        }
    }
}
