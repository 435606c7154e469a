/*
 * DataGridView bound to a DataTable, whose indexer numbers data rows from 1 after one fixed header
 * row. Each cell edit is committed to the bound row as soon as the cell turns dirty.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ZENLEREX.Win.UserControl
{
	public class GridInput : DataGridView
	{
		public class GridRowCollection : DataGridViewRowCollection
		{
			public GridRowCollection(DataGridView grid) : base(grid)
			{
			}

			/// <summary>
			/// 固定行（表头）数：第 n 条数据行是表格的第 n+1 行。
			/// </summary>
			public int Fixed
			{
				get { return 1; }
			}
		}

		public GridInput()
		{
			// With no new-row placeholder, Rows.Count equals the bound table's row count.
			this.AllowUserToAddRows = false;
			this.CurrentCellDirtyStateChanged += new EventHandler(this.GridInput_CurrentCellDirtyStateChanged);
		}

		/// <summary>
		/// Makes base.Rows a GridRowCollection, so the cast in Rows succeeds.
		/// </summary>
		protected override DataGridViewRowCollection CreateRowsInstance()
		{
			return new GridRowCollection(this);
		}

		public new GridRowCollection Rows
		{
			get { return (GridRowCollection)base.Rows; }
		}

		public DataTable GridDataSource
		{
			get { return (DataTable)this.DataSource; }
			set { this.DataSource = value; }
		}

		public int AvailabilityDataRows
		{
			get { return GridDataSource == null ? 0 : GridDataSource.Rows.Count; }
		}

		/// <summary>
		/// 读写绑定表第 row - Rows.Fixed 行的 column 列；空值读作 null，写入的值按列的类型保存。
		/// </summary>
		public object this[int row, string column]
		{
			get
			{
				// grid[3, "SortCode"] reads table row 2 because Fixed is 1.
				object value = GridDataSource.Rows[row - Rows.Fixed][column];
				return value == DBNull.Value ? null : value;
			}
			set
			{
				// Writing 1 to a bool column stores true.
				GridDataSource.Rows[row - Rows.Fixed][column] = Convert.ChangeType(value, GridDataSource.Columns[column].DataType);
			}
		}

		private void GridInput_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			//勾选立即写入绑定表
			this.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}
	}
}
