/*
 * Provides a modal property-grid editor for a program ID. It asks the host for the Windows Forms
 * editor service and shows a selection dialog built from the node being edited. When that dialog
 * closes with OK, the chosen item's projectObjectID is returned. Otherwise the incoming value is
 * returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using RENVOTEC.Crawler.API.Designers.Property.Forms;
using RENVOTEC.Crawler.API.Model.Core;

namespace RENVOTEC.Crawler.API.Designers.Property
{
    public class ProgramIDPropertyEditor : UITypeEditor
    {
        /// <summary>
        /// Kept between calls, so a call whose provider is null reuses the service found by an
        /// earlier call.
        /// </summary>
        private IWindowsFormsEditorService editorService;


        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            if (provider != null)
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            // The edited object must be a ProgramNode, or this cast throws InvalidCastException.
            ProgramNode propNode = (ProgramNode)context.Instance;
            if (editorService != null)
            {
                using (ProgramSelectXtraForm form = new ProgramSelectXtraForm(propNode))
                {
                    if (editorService.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
                    {
                        value =  form.selectedItem.projectObjectID;
                    }
                }
            }
            return value;
        }
    }
}
