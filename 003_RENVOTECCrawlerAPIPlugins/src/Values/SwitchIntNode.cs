/*
 * Registers a Switch node for integer values. All switching behavior comes from SwitchNodeBase
 * with T set to int.
 */
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Plugins.Values {
    [NodeInfo("Switch (Integer)", typeof(SwitchIntNode), Category = "Values", DefaultWidth = 100, DefaultHeight = 40)]
    public class SwitchIntNode : SwitchNodeBase<int> {
        public SwitchIntNode(Program program)
            : base(program) {

        }
    }
}
