/*
 * Registers a Switch node for string values. All switching behavior is inherited from
 * SwitchNodeBase with T set to string.
 */
using System;
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Plugins.Values {
    [NodeInfo("Switch (String)", typeof(SwitchStringNode), Category = "Values", DefaultWidth = 100, DefaultHeight = 40)]
    public class SwitchStringNode : SwitchNodeBase<string> {
        public SwitchStringNode(Program program)
            : base(program) {

        }
    }
}
