/*
 * Pin record pairing an owning node with a direction that starts as Auto.
 */
namespace RENVOTEC.Crawler.API.Model
{
    public class NodePin
    {
        internal Node node;
        internal NodePinDirection dir = NodePinDirection.Auto;

        public NodePin(Node node)
        {
            this.node = node;
        }
    }
}
