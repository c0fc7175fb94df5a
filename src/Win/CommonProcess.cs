using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
	/// <summary>
	/// 公共处理: the title bar's browse row and the grid's chart.
	/// </summary>
	public class CommonProcess
	{
		/// <summary>
		/// Sets the field of the browse row that the bar is bound to; the bar shows it.
		/// </summary>
		public void BrowseRowData(Control bar, string field, string text)
		{
			((DataTable)bar.DataBindings[0].DataSource).Rows[0][field] = text;
		}

		/// <summary>
		/// Charts the selected row: a bar for each visible numeric column; the series is named by the cell in column seriesCol.
		/// </summary>
		public void ShowChart(GridQuery grid, string title, int seriesCol)
		{
			int row = grid.Row - grid.Rows.Fixed;
			List<string> captions = new List<string>();
			List<double> values = new List<double>();
			foreach (DataGridViewColumn col in grid.Cols)
			{
				object value = grid[col.Index, row].Value;
				if (col.Visible && (value is decimal || value is double || value is int))
				{
					captions.Add(col.HeaderText);
					values.Add(System.Convert.ToDouble(value));
				}
			}
			ZedGraphControl chart = new ZedGraphControl { Dock = DockStyle.Fill };
			chart.GraphPane.Title.Text = title;
			chart.GraphPane.AddBar(grid[seriesCol, row].Value.ToString(), null, values.ToArray(), Color.SteelBlue);
			chart.GraphPane.XAxis.Type = AxisType.Text;
			chart.GraphPane.XAxis.Scale.TextLabels = captions.ToArray();
			chart.AxisChange();
			Form form = new Form { Text = title, Size = new Size(640, 480) };
			form.Controls.Add(chart);
			form.Show();
		}
	}
}
