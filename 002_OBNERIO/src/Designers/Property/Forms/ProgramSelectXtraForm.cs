using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Model.Core;

namespace RENVOTEC.Crawler.API.Designers.Property.Forms
{
    /// <summary>
    /// Lists the programs of the project, for the Program node to refer to one of them.
    /// </summary>
    public class ProgramSelectXtraForm : XtraForm
    {
        internal ProjectItem selectedItem;
        internal ListBox programsListBox = new ListBox { Dock = DockStyle.Fill };

        public ProgramSelectXtraForm(ProgramNode programNode)
        {
            Text = "Select Program";
            StartPosition = FormStartPosition.CenterParent;
            // Preselects the item whose projectObjectID equals the node's ProgramID; with no match
            // nothing is selected.
            foreach (ProjectItem pi in programNode.program.project.GetProjectItemsOfType(ProjectItem.ProjectItemType.Program))
            {
                programsListBox.Items.Add(pi);
                if (pi.projectObjectID == programNode.ProgramID)
                    programsListBox.SelectedItem = pi;
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(programsListBox);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            // A double-click confirms only when an item is selected.
            programsListBox.DoubleClick += (s, e) => { if (programsListBox.SelectedItem != null) DialogResult = DialogResult.OK; };
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Read on every close, Cancel included, so callers must check DialogResult; OK with
            // nothing selected keeps the form open.
            selectedItem = programsListBox.SelectedItem as ProjectItem;
            if (DialogResult == DialogResult.OK && selectedItem == null)
                e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
