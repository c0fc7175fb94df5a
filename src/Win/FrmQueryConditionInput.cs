/*
 * Lays out a query-condition dialog from the style rows named by InputControlsStylesCode. Each row
 * becomes a GroupRadioButton for type "radio" and a TextBox otherwise, and each control is later
 * found again by its field name. Setting the code also fills in the defaults.
 * CreateQueryConditionString checks required and date fields and only then publishes
 * QueryCondition and TitleCondition, so both stay null until one check passes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
	/// <summary>
	/// 查询条件输入窗体基类: the inputs come from the style that InputControlsStylesCode names.
	/// </summary>
	public class FrmQueryConditionInput : Form
	{
		protected Button DefaultButton = new Button { Text = "默认" };
		protected Button OkButton = new Button { Text = "确定" };
		private Label explain = new Label { Text = "带 * 的条件必须输入", Dock = DockStyle.Bottom };
		private string inputControlsStylesCode;

		/// <summary>
		/// Relays CheckedChanged from every radio group as one form-level event.
		/// </summary>
		public event EventHandler RadioButtonCheckedChanged;
		public string QueryCondition { get; private set; }
		public string TitleCondition { get; private set; }

		public FrmQueryConditionInput()
		{
			// RightToLeft flow puts OkButton at the right edge with DefaultButton to its left.
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			buttons.Controls.AddRange(new Control[] { OkButton, DefaultButton });
			Controls.AddRange(new Control[] { buttons, explain });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
		}

		public bool StateExplain
		{
			get { return explain.Visible; }
			set { explain.Visible = value; }
		}

		public string InputControlsStylesCode
		{
			get { return inputControlsStylesCode; }
			set
			{
				inputControlsStylesCode = value;
				// y is the top edge of the next row: each input starts its own height plus 12
				// pixels below the previous one.
				int y = 12;
				foreach (string[] style in InputControlsStyles.Read(value))
				{
					// Column 3 chooses the control type, and column 6 holds the radio items in
					// value=text form.
					Control input = style[3] == "radio" ? new GroupRadioButton(style[6]) { Height = 28 } : (Control)new TextBox();
					if (input is GroupRadioButton)
						((GroupRadioButton)input).CheckedChanged += (sender, e) => { if (RadioButtonCheckedChanged != null) RadioButtonCheckedChanged(sender, e); };
					input.Name = style[1];
					input.SetBounds(100, y, 220, input.Height);
					// A required field (column 4 equal to "1") gets a trailing asterisk that
					// matches the explanation label.
					Controls.Add(new Label { Text = style[2] + (style[4] == "1" ? " *" : ""), Location = new Point(12, y + 4), AutoSize = true });
					Controls.Add(input);
					y += input.Height + 12;
				}
				InputControlResume();
			}
		}

		public Control FindControl(string name)
		{
			// This searches direct children only. A name with no control leaves Find with an empty
			// array, so [0] throws IndexOutOfRangeException.
			return Controls.Find(name, false)[0];
		}

		public void InputControlResume()
		{
			// Column 5 is written into Text. For a radio group this checks the item with that
			// value, or checks none if no item matches.
			foreach (string[] style in InputControlsStyles.Read(InputControlsStylesCode))
				FindControl(style[1]).Text = style[5];
		}

		/// <summary>
		/// Builds QueryCondition, a name=value list for the server, and TitleCondition for the list's title bar.
		/// </summary>
		public bool CreateQueryConditionString()
		{
			string condition = "", title = "";
			foreach (string[] style in InputControlsStyles.Read(InputControlsStylesCode))
			{
				Control input = FindControl(style[1]);
				string text = input.Text.Trim();
				DateTime date;
				// && binds tighter than ||. The check fails when a required field is empty, or
				// when a date field has text that does not parse; an empty optional date passes.
				if (style[4] == "1" && text == "" || style[3] == "date" && text != "" && !DateTime.TryParse(text, out date))
				{
					MessageBox.Show("请正确输入" + style[2], Text);
					input.Focus();
					return false;
				}
				// For example, fields BeginDate and StatQuomodo give
				// "BeginDate=<text>;StatQuomodo=0;", with the trimmed text used as typed.
				condition += style[1] + "=" + text + ";";
				title += style[2] + ": " + text + "  ";
			}
			// These are assigned only after every field passes, so a failed attempt keeps the
			// earlier values.
			QueryCondition = condition;
			TitleCondition = title;
			return true;
		}
	}
}
