/*
 * A boolean toggle node. ComputeResult flips a stored state each time the inherited cvalue is
 * true, and clears cvalue so that one trigger causes only one flip. The Set and Reset input pins
 * force both the state and the result to true or false, and raise a change notice for Result.
 */
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Plugins.Operators;

namespace RENVOTEC.Crawler.API.Plugins.Utils {
    [NodeInfo("Toggle", typeof(ToggleNode), Category = "Utils", Description = "Add two integers...", DefaultWidth = 80, DefaultHeight = 40, LockSize = true)]
    public class ToggleNode : ValueOperatorNodeBase<bool> {
        bool toggleState = false;

        public ToggleNode(Program program)
            : base(program) {
        }

        public override void CreateDesigner() {
            base.CreateDesigner();
            designer.Control.BackColor = System.Drawing.Color.Indigo;
        }

        /// <summary>
        /// Example: with the state false and cvalue true, the call returns true and clears cvalue.
        /// A second call with cvalue still false returns true again.
        /// </summary>
        protected internal override bool ComputeResult() {
            if (cvalue == true) {
                toggleState = !toggleState;
                cvalue = false;
            }
            return toggleState;
        }

        [NodePropertyPin(NodePinDirection.Input)]
        public bool Set {
            get {
                // Reads always return false, so the pin acts as a write-only trigger. Writing
                // false does nothing.
                return false;
            }
            set {
                if (value == true) {
                    if (result != true) {
                        result = toggleState = true; // keep the toggle state with the result, else the next toggle repeats it
                        NotifyPropertyChange("Result");
                    }
                }
            }
        }

        [NodePropertyPin(NodePinDirection.Input)]
        public bool Reset {
            get {
                return false;
            }
            set {
                if (value == true) {
                    if (result != false) {
                        result = toggleState = false;
                        NotifyPropertyChange("Result");
                    }
                }
            }
        }
    }
}
