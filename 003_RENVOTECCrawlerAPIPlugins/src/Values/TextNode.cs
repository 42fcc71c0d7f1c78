/*
 * A multi-line text value node. It shows a memo editor in place of the single-line editor from
 * StringNodeBase and ties the Value pin to the memo's text. When the user's edit is validated, the
 * text is written back through Value, which raises a change notice.
 */
using System;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Plugins.Utils;
using RENVOTEC.Crawler.API.Designers.Controls;
using System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace RENVOTEC.Crawler.API.Plugins.Values {
	[NodeInfo("Text", typeof(TextNodeBase), Category = "Values", Description = "Text Value", DefaultWidth = 270, DefaultHeight = 65)]
	public class TextNodeBase : StringNodeBase {
		public TextNodeBase(Program program)
			: base(program) {

		}

		public override void CreateDesigner() {
			base.CreateDesigner();

			NodeDesignerControl dc = (NodeDesignerControl)designer.Control;
			dc.TitlePositionAdjust = new Point(-6, -3);
		}

		[NodeSerializeProperty]
		public bool WordWrap {
			get {
				return valControl.valueMemoEdit.Properties.WordWrap;
			}
			set {
				valControl.valueMemoEdit.Properties.WordWrap = value;
			}
		}

		[NodePropertyPin(NodePinDirection.Auto)]
		public string Value {
			get {
				return valControl.valueMemoEdit.Text;
			}
			set {
				// The text is assigned only when it differs. The notice below, however, is raised
				// on every write, including the write from the Validated handler.
				if (valControl.valueMemoEdit.Text != value) {
					valControl.valueMemoEdit.Text = value;
				}

				NotifyPropertyChange("Value");
			}
		}

		protected override void InitValueControl() {
			valControl.valueTextEdit.Visible = false;
			valControl.valueMemoEdit.Visible = true;
			valControl.valueMemoEdit.Validated += valueMemoEdit_Validated;
		}

		void valueMemoEdit_Validated(object sender, EventArgs e) {
			Value = valControl.valueMemoEdit.Text;
		}
	}
}
