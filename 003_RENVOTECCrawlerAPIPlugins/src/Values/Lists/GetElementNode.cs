/*
 * Outputs the element of the List input found at the Index input, wrapping indexes past the end,
 * and sets the Element output pin's type from the list. The List and Index setters form one path:
 * a new list refreshes the pin and the index, then re-runs the Index setter, which stores the
 * chosen item through Element and announces it.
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
    [NodeInfo("Get", typeof(GetElementNode), Category = "List", DefaultWidth = 100, DefaultHeight = 40, Description = "Get list item...")]
    public class GetElementNode : Node
    {
        internal Type listType = null;
        internal IList listObj = null;
        internal Object selElement = null;
        /// <summary>
        /// -1 means no index chosen yet; the List setter replaces it with 0 when a list arrives.
        /// </summary>
        Int32 selIndex = -1;

        public GetElementNode(Program program) : base (program) {}

        public override void CreateDesigner()
        {
            base.CreateDesigner();
            NodeDesignerControl cntr = (NodeDesignerControl)this.designer.Control;
            NodeDesignerPin pin = cntr.FindOutDesignerPin("Element");
            // Without a list the pin accepts any object; otherwise the type comes from an array's
            // element type, then a single generic argument, then object.
            if (listObj == null)
            {
                pin.PinType = typeof(object);
            }
            else
            {
                pin.PinType = listObj.GetType().GetElementType() ?? listObj.GetType().GetGenericArguments().SingleOrDefault() ?? typeof(object); // a List<T> has no element type: its pin became null; an ArrayList has neither
            }
            cntr.BackColor = Color.DarkOrchid;
        }

        #region Node Properties
        [NodePropertyPin(NodePinDirection.Input, false)]
        public IList List
        {
            get
            {
                return listObj;
            }
            set
            {
                listObj = value;
                if (listObj == null)
                {
                    listType = null;
                    DisconnectOutProperty("Element");
                }
                else
                {
                    // GetElementType is non-null only for arrays, so the Element link is dropped
                    // when the element type changes between arrays, or between an array and a
                    // non-array list.
                    Type type = listObj.GetType().GetElementType();
                    if (type != listType)
                    {
                        DisconnectOutProperty("Element");
                        listType = type;
                    }
                    if (designer != null)
                    {
                        NodeDesignerControl cntr = (NodeDesignerControl)this.designer.Control;
                        NodeDesignerPin pin = cntr.FindOutDesignerPin("Element");
                        // For a generic list the pin type is its single generic argument, for
                        // example string for a List<string>.
                        if (listObj.GetType().GetGenericArguments().Length > 0)
                        {
                            pin.PinType = listObj.GetType().GetGenericArguments().Single();
                        }
                    }
                    
                    if(selIndex == -1)
                        selIndex = 0;
                }
                NotifyPropertyChange("List");
                // Re-running the Index setter picks the element from the new list, or null when
                // the list is null.
                Index = selIndex;
            }
        }

        [NodePropertyPin(NodePinDirection.Input, false)]
        public Int32 Index
        {
            get
            {
                return selIndex;
            }
            set
            {
                selIndex = value;
                if (listObj != null)
                {
                    // Indexes at or past the end wrap, and the stored index changes too: with 3
                    // items, Index 7 becomes 1. A negative index or an empty list gives a null
                    // Element.
                    if (selIndex >= listObj.Count && listObj.Count > 0)
                    {
                        selIndex = selIndex % listObj.Count;
                    }
                    if (selIndex >= 0 && selIndex < listObj.Count)
                        Element = listObj[selIndex];
                    else
                        Element = null;
                }
                else
                {
                    selIndex = value;
                    Element = null;
                }
            }
        }
        [NodePropertyPin(NodePinDirection.Output, false)]
        public Object Element
        {
            get
            {
                return selElement;
            }
            set
            {
                selElement = value;
                NotifyPropertyChange("Element");
            }
        }
        #endregion
    }
}
