/*
 * Declares a node type in the "General" category that exposes a single integer output pin,
 * starting at zero.
 */
namespace RENVOTEC.Crawler.API.Plugins
{
    using RENVOTEC.Crawler.API.Model;

    [NodeInfo("Pin Debug", typeof(PinDebugNode), Category = "General")]
    public class PinDebugNode : Node
    {
        public PinDebugNode(Program program)
            : base(program)
        {
            // Zero is also the default value of an int.
            this.TestPin = 0;
        }

        [NodePropertyPin(NodePinDirection.Output, false)]
        public int TestPin { get; set; }
    }
}
