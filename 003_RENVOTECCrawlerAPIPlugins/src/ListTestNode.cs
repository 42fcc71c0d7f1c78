/*
 * Node exposing three Auto-direction list pins with fixed contents: five integers, three strings
 * and an empty NodeCategoryInfo list. Each getter builds a new list on every read and none has a
 * setter, so changes a reader makes to a returned list do not carry over to the next read.
 */
using System.Linq;
using System.Collections.Generic;
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Plugins
{
    [NodeInfo("List Test", typeof(ListTestNode))]
    public class ListTestNode : Node
    {
        public ListTestNode(Program program) : base(program) { }

        [NodePropertyPin(NodePinDirection.Auto)]
        public List<int> IntTest
        {
            get 
            {
                // The contents are 3, 5, 6, 3, 1 in that order, including the duplicate 3.
                List<int> iList = new List<int>();
                iList.AddRange(new int[] { 3, 5, 6, 3, 1 });
                return iList; 
            }
        }

        [NodePropertyPin(NodePinDirection.Auto)]
        public IList<string> StrList
        {
            get 
            {
               string[] strs = new string[] { "tes dgd gmfd", "jkngfjknjk", "sdfdhdhs" };
               return strs.ToList();
            }
        }

        [NodePropertyPin(NodePinDirection.Auto)]
        public IList<NodeCategoryInfo> ObjList
        {
            get 
            {
                List<NodeCategoryInfo> objs = new List<NodeCategoryInfo>();
                return objs;
            }
        }
    }
}
