// Stand-in for DevExpress.XtraEditors.Controls types shared by the editors, the tree list and the grid (DevExpress 14.1).
using System;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value)
        {
            Value = value;
        }

        /// <summary>The edited value.</summary>
        public object Value { get; set; }

        /// <summary>False keeps the editor open and rejects the value.</summary>
        public bool Valid { get; set; } = true;

        public string ErrorText { get; set; }
    }
}
