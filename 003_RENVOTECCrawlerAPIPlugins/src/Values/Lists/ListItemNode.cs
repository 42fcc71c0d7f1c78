/*
 * Holds a list and the element type read from it when List is written; List has no getter and no
 * pin attribute.
 */
using System;
using System.Collections.Generic;
using RENVOTEC.Crawler.API.Model;

using RENVOTEC.Crawler.API.Designers;
using RENVOTEC.Crawler.API.Designers.Controls;
using System.Windows.Forms;
using RENVOTEC.Crawler.API.Plugins.Values.Controls;
using RENVOTEC.Crawler.API.Utils;
using System.Collections;

namespace RENVOTEC.Crawler.API.Plugins.Values.Lists
{
    [NodeInfo("List Item", typeof(ListItemNode), Category = "Values.Lists")]
    public class ListItemNode : Node
    {
        IList list;
        internal Type elementType;
        public ListItemNode(Program program) : base (program) {}

        private void ListTypeChanged()
        {

        }
        public IList List
        {
            set
            {
                list = value;
                Type type = list.GetType().GetElementType();
                // elementType is replaced only when unset or when the new type's GUID differs from
                // the stored one.
                if (elementType == null || elementType.GUID != type.GUID)
                {
                    elementType = type;
                }

            }
        }
    }
}
