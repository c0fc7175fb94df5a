/*
 * Presents a DataGridView as a grid with one fixed header row. Row and Rows.Count add 1 to
 * DataGridView positions, and the Count setter subtracts it. Callers convert back with Row -
 * Rows.Fixed; for example, data row 0 reports Row 1.
 */
using System.Windows.Forms;

namespace ZENLEREX.Win.UserControl
{
	/// <summary>
	/// 查询网格: one fixed header row, then the data rows; Row counts the fixed row.
	/// </summary>
	public class GridQuery : DataGridView
	{
		public GridQuery()
		{
			Rows = new GridRows(this);
			AutoGenerateColumns = false;
			AllowUserToAddRows = false;
			ReadOnly = true;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		}

		public new GridRows Rows { get; private set; }

		public DataGridViewColumnCollection Cols
		{
			get { return Columns; }
		}

		public int Row
		{
			get { return CurrentCellAddress.Y + Rows.Fixed; }
		}

		public class GridRows
		{
			private readonly DataGridView grid;

			internal GridRows(DataGridView grid)
			{
				this.grid = grid;
			}

			public int Fixed
			{
				get { return 1; }
			}

			public int Count
			{
				get { return grid.RowCount + Fixed; }
				set { grid.RowCount = value - Fixed; }
			}
		}
	}
}
