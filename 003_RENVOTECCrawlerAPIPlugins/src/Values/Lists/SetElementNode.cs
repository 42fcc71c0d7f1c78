/*
 * Keeps one item in a list: writing Item removes the previous item from the List and appends the
 * new one, while a null Item removes it without adding anything. ListItemType derives the expected
 * item type from the list, and an Item of another type drops the List input link.
 */
using System;
using System.Collections.Generic;
using RENVOTEC.Crawler.API.Model;

using RENVOTEC.Crawler.API.Designers;
using RENVOTEC.Crawler.API.Designers.Controls;
using System.Drawing;
using System.Windows.Forms;
using RENVOTEC.Crawler.API.Plugins.Values.Controls;
using RENVOTEC.Crawler.API.Utils;
using System.Reflection;
using System.Collections;
using System.Linq;

namespace RENVOTEC.Crawler.API.Plugins.Values.Lists
{
    [NodeInfo("Set", typeof(SetElementNode), Category = "List", DefaultWidth = 100, DefaultHeight = 40, Description = "Set list item...")]
    public class SetElementNode : Node
    {
        IList list = null;
        Object item = null;
        /// <summary>
        /// Cached from ListItemType whenever a non-null list is set, and reset to object when Item
        /// is cleared.
        /// </summary>
        Type listItemType = null;
        
        Int32 index = -1;

        public SetElementNode(Program program) : base (program) {}

        public override void CreateDesigner()
        {
            base.CreateDesigner();

            this.designer.Control.BackColor = Color.DarkOrchid;
        }
        #region Node Properties
        [NodePropertyPin(NodePinDirection.Auto, false)]
        public IList List
        {
            get
            {
                return list;
            }
            set
            {
                list = value;
                if (list != null)
                    listItemType = ListItemType;
            }

        }
        [NodePropertyPin(NodePinDirection.Input, false)]
        public Object Item
        {
            get
            {
                return item;
            }
            set
            {
                if(value != null)
                {
                    // Comparison is by reference, so a new boxed number equal to the old one still
                    // counts as a new item; the old item is taken out of the list before the new
                    // one is stored.
                    if (value != item)
                    {
                        if (list != null)
                        {
                            if (list.Contains(item))
                                list.Remove(item);
                        }
                        item = value;
                    }
                    if (listItemType == null || !listItemType.IsInstanceOfType(item))
                    {
                        DisconnectInProperty("List");
                    }
                }
                else
                {
                    if (list != null)
                    {
                        if (list.Contains(item))
                        {
                            list.Remove(item);
                        }
                    }
                    item = null;
                    listItemType = typeof(object);
                }
                if (list == null)
                {
                    List = list;
                }
                if (list != null && item != null)
                {
                    if (!list.Contains(item))
                    {
                        // Only Index 0 or below appends; with Index above 0 nothing is added, yet
                        // the List change is still announced. Example: list [a, b] holding b, with
                        // Item set to c, gives [a, c].
                        if(index <= 0)
                            list.Add(item);                    
                        NotifyPropertyChange("List");
                    }
                }
            }
        }
        [NodePropertyPin(NodePinDirection.Input, false)]
        public Int32 Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }
        [NodePropertyPin(NodePinDirection.Output, false)]
        public Type ListItemType
        {
            // For List<string> the Item indexer gives string, and for an ArrayList it gives
            // object. Needs a non-null list, which the List setter checks before calling it.
            get
            {
                return list.GetType().GetElementType() ?? list.GetType().GetProperty("Item").PropertyType; // an array has no public indexer
            }
        }

        #endregion

    }
}
