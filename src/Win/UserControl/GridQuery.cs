using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.UserControl
{
    /// <summary>
    /// A read-only grid of query results, its columns named by the styles data.
    /// </summary>
    public class GridQuery : C1.Win.C1FlexGrid.C1FlexGrid
    {
        public GridQuery()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            ReadOnly = true;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Adds a column for each grid style of the styles code.
        /// </summary>
        public virtual void CreateColumns(string stylesCode)
        {
            foreach (DataRow style in CommonProcess.Styles(stylesCode, "G"))
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.Name = column.DataPropertyName = style["Name"].ToString();
                column.HeaderText = style["Caption"].ToString();
                column.Tag = style;
                Columns.Add(column);
            }
        }
    }
}
