/*
 * Lays out one RadioButton per comma-separated "value=text" item and keeps the value in Tag.
 * Reading value or Text gives the checked item's value, or "" when none is checked. Setting either
 * checks the matching item and unchecks the rest. CheckedChanged fires only from the newly checked
 * button, with the group as sender.
 */
using System;
using System.Windows.Forms;

namespace ZENLEREX.Win.UserControl
{
	/// <summary>
	/// 单选按钮组: items "value=text,..."; value (and Text) is the checked item's value.
	/// </summary>
	public class GroupRadioButton : FlowLayoutPanel
	{
		public event EventHandler CheckedChanged;

		public GroupRadioButton(string items)
		{
			foreach (string item in items.Split(','))
			{
				RadioButton radio = new RadioButton { Tag = item.Split('=')[0], Text = item.Split('=')[1], AutoSize = true };
				radio.CheckedChanged += (sender, e) => { if (radio.Checked && CheckedChanged != null) CheckedChanged(this, e); };
				Controls.Add(radio);
			}
		}

		public string value
		{
			get
			{
				foreach (RadioButton radio in Controls)
					if (radio.Checked)
						return (string)radio.Tag;
				return "";
			}
			set
			{
				foreach (RadioButton radio in Controls)
					radio.Checked = (string)radio.Tag == value;
			}
		}

		public override string Text
		{
			get { return this.value; }
			set { this.value = value; }
		}
	}
}
