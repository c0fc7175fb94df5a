/*
 * Builds a base list window from a toolbar, a title label and a read-only query grid. The title
 * label is bound to the single cell of BrowseRowQueryCondition, so writing that cell (as
 * CommonProcess.BrowseRowData does through DataBindings[0]) changes the visible title. Setting
 * InputControlsStylesCode rebuilds the grid columns from the style file. QueryOperation needs
 * ServerQueryOperationObjectCode, QueryCondition and QueryReturnTableName to be set before it is
 * called.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Server;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
	/// <summary>
	/// 列表窗体基类: toolbar, title bar and the query grid, filled from the application server's answer.
	/// </summary>
	public class FrmList : Form
	{
		protected ToolBar toolBarBase = new ToolBar();
		protected ImageList imageListBase = new ImageList();
		protected Label TitleBar = new Label();
		protected GridQuery gridQuery1 = new GridQuery();
		protected DataTable BrowseRowQueryCondition = new DataTable();
		private string inputControlsStylesCode;

		public string QueryReturnTableName { get; set; }
		public string ServerQueryOperationObjectCode { get; set; }
		public string QueryCondition { get; set; }
		public bool ShowFormQuery { get; set; }

		public FrmList()
		{
			toolBarBase.ImageList = imageListBase;
			TitleBar.Dock = DockStyle.Top;
			gridQuery1.Dock = DockStyle.Fill;
			BrowseRowQueryCondition.Columns.Add("QueryCondition");
			// The one row must exist, because the title binding and BrowseRowData both use row 0.
			BrowseRowQueryCondition.Rows.Add("");
			TitleBar.DataBindings.Add("Text", BrowseRowQueryCondition, "QueryCondition");
			// Docking follows z-order: the control added first is docked last, so the grid fills
			// whatever space the title and toolbar leave.
			Controls.AddRange(new Control[] { gridQuery1, TitleBar, toolBarBase });
			// KeyPreview routes keys to OnKeyDown even while the grid has focus.
			KeyPreview = true;
		}

		/// <summary>
		/// 列表样式: the grid's columns, in place of any that it had.
		/// </summary>
		public string InputControlsStylesCode
		{
			get { return inputControlsStylesCode; }
			set
			{
				inputControlsStylesCode = value;
				gridQuery1.Columns.Clear();
				// Column 1 of each style row serves as both column name and bound property, and
				// column 2 is the header; since AutoGenerateColumns is off, only these columns
				// show.
				foreach (string[] style in InputControlsStyles.Read(value))
					gridQuery1.Columns.Add(new DataGridViewTextBoxColumn { Name = style[1], HeaderText = style[2], DataPropertyName = style[1] });
			}
		}

		public void QueryOperation()
		{
			// Every call runs a fresh query with the current QueryCondition and replaces the
			// grid's data source.
			gridQuery1.DataSource = ApplicationServer.Query(ServerQueryOperationObjectCode, QueryCondition).Tables[QueryReturnTableName];
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				string help = Text;
				// The help text is the form caption plus one line per button that has text, giving
				// its text and tooltip.
				foreach (ToolBarButton button in toolBarBase.Buttons)
					if (button.Text != "")
						help += "\n" + button.Text + "  " + button.ToolTipText;
				MessageBox.Show(help, "帮助");
			}
			base.OnKeyDown(e);
		}
	}
}
