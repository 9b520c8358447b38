// Stand-in for the commercial C1.Win.C1FlexGrid grid, which no registry here serves: only the
// members this program calls, on the Windows Forms DataGridView. As on the real grid, row numbers
// count the fixed header row.
using System;
using System.Data;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public delegate void RangeEventHandler(object sender, RangeEventArgs e);

    public class RangeEventArgs : EventArgs
    {
    }

    public class C1FlexGrid : DataGridView
    {
        private readonly RowCollection rows;

        public C1FlexGrid()
        {
            rows = new RowCollection(this);
        }

        /// <summary>Raised when the current cell moves.</summary>
        public event RangeEventHandler AfterRowColChange;

        /// <summary>The rows, counting the fixed header row.</summary>
        public new RowCollection Rows
        {
            get { return rows; }
        }

        /// <summary>The current row, counting the fixed row; -1 when there is none.</summary>
        public int Row
        {
            get { return CurrentCell == null ? -1 : CurrentCell.RowIndex + rows.Fixed; }
        }

        /// <summary>The cell of a row (fixed rows counted) and a column name; empty reads as null.</summary>
        public object this[int row, string columnName]
        {
            get
            {
                object value = ((DataGridView)this).Rows[row - rows.Fixed].Cells[columnName].Value;
                return value == DBNull.Value ? null : value;
            }
            set { ((DataGridView)this).Rows[row - rows.Fixed].Cells[columnName].Value = value; }
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (AfterRowColChange != null) AfterRowColChange(this, new RangeEventArgs());
        }

        public class RowCollection
        {
            private readonly C1FlexGrid grid;

            /// <summary>Header rows above the data rows.</summary>
            public int Fixed = 1;

            internal RowCollection(C1FlexGrid grid)
            {
                this.grid = grid;
            }

            /// <summary>All rows; setting it adds blank rows to, or drops rows from, the bound table.</summary>
            public int Count
            {
                get { return ((DataGridView)grid).Rows.Count + Fixed; }
                set
                {
                    DataTable table = grid.DataSource as DataTable;
                    if (table == null) grid.DataSource = table = new DataTable();
                    while (table.Rows.Count + Fixed < value) table.Rows.Add(table.NewRow());
                    while (table.Rows.Count + Fixed > value) table.Rows.RemoveAt(table.Rows.Count - 1);
                }
            }
        }
    }
}
