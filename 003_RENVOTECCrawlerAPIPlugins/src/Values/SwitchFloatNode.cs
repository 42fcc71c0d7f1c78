/*
 * Registers a Switch node for float values. All switching behavior comes from SwitchNodeBase with
 * T set to float.
 */
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Plugins.Values {
    [NodeInfo("Switch (Float)", typeof(SwitchFloatNode), Category = "Values", DefaultWidth = 100, DefaultHeight = 40)]
    public class SwitchFloatNode : SwitchNodeBase<float> {
        public SwitchFloatNode(Program program)
            : base(program) {

        }
    }
}
