using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace RENVOTEC.Crawler.API.Designers.Property
{
    /// <summary>
    /// The code that a code property starts with when it is edited empty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CodePropertyDefault : Attribute
    {
        internal string code;

        public CodePropertyDefault(string code)
        {
            this.code = code;
        }
    }

    /// <summary>
    /// Edits a code property in a dialog with a multi-line text box.
    /// </summary>
    public class CodePropertyEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With no editor service, such as outside a property grid, the value comes back
            // unchanged and no dialog opens.
            var editorService = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (editorService == null)
                return value;
            string code = value as string;
            // The default applies only when the property carries CodePropertyDefault and the
            // current text is null or empty.
            var codeDefault = context == null ? null : context.PropertyDescriptor.Attributes[typeof(CodePropertyDefault)] as CodePropertyDefault;
            if (string.IsNullOrEmpty(code) && codeDefault != null)
                code = codeDefault.code;
            using (var form = new Form { Text = "Code", Size = new System.Drawing.Size(500, 400), StartPosition = FormStartPosition.CenterParent })
            {
                var codeBox = new TextBox { Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = code };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(codeBox);
                form.Controls.Add(ok);
                // Only OK stores the text; closing the dialog any other way keeps the old value,
                // even if the text was edited.
                if (editorService.ShowDialog(form) == DialogResult.OK)
                    value = codeBox.Text;
            }
            return value;
        }
    }
}
