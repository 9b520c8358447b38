using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// A lookup dialog of source lines: its Query lists the server's lines that meet the inputs;
    /// lines are chosen by double-click or all at once into the grid below, which OK hands on.
    /// </summary>
    public class FrmBillDataSourceConsult : FrmBase
    {
        protected Button QueryButton = new Button();
        protected Button AllSelectButton = new Button();
        protected Button AllClearButton = new Button();
        protected Button OkButton = new Button();
        protected Button CancelOperationButton = new Button();
        private readonly GridQuery sourceGrid = new GridQuery();
        private readonly GridInput chosenGrid = new GridInput();
        private Panel inputs = new Panel();
        private string stylesCode;

        public string QueryReturnTableName = "";
        public string ServerQueryOperationObjectCode = "";

        /// <summary>
        /// The chosen lines that OK hands on; null until then.
        /// </summary>
        public DataSet SelectData;

        public FrmBillDataSourceConsult()
        {
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = ShowInTaskbar = false;
            chosenGrid.Name = "Grid";
            chosenGrid.Dock = DockStyle.Bottom;
            chosenGrid.Height = 110;
            sourceGrid.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 34;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            CancelOperationButton.Text = "取消";
            OkButton.Text = "确定";
            AllClearButton.Text = "全清";
            AllSelectButton.Text = "全选";
            QueryButton.Text = "查询";
            buttons.Controls.AddRange(new Control[] { CancelOperationButton, OkButton, AllClearButton, AllSelectButton, QueryButton });
            Controls.AddRange(new Control[] { sourceGrid, chosenGrid, buttons });
            QueryButton.Click += delegate { QueryOperation(); };
            AllSelectButton.Click += delegate { chosenGrid.GridDataSource = sourceGrid.DataSource as DataTable; };
            AllClearButton.Click += delegate { chosenGrid.GridDataSource = null; };
            CancelOperationButton.Click += delegate { Close(); };
            sourceGrid.DoubleClick += delegate { SelectRow(); };
        }

        /// <summary>
        /// The name of the grid of chosen lines.
        /// </summary>
        public string GridName
        {
            get { return chosenGrid.Name; }
            set { chosenGrid.Name = value; }
        }

        public string InputTextStylesCode
        {
            get { return stylesCode; }
            set
            {
                stylesCode = value;
                inputs = CreateInputs(value, 2);
                sourceGrid.BringToFront();
                sourceGrid.CreateColumns(value);
                chosenGrid.CreateColumns(value);
                InputResume(inputs);
            }
        }

        /// <summary>
        /// Lists the server's lines that meet the inputs that hold a value.
        /// </summary>
        private void QueryOperation()
        {
            DataSet result;
            if (AccessDataSet.Execute(ServerQueryOperationObjectCode, out result, InputCondition(inputs)))
                sourceGrid.DataSource = result.Tables[QueryReturnTableName];
            else
                MessageWindow.Show(AccessDataSet.ExceptionMessage(result), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Adds the selected source line to the chosen lines.
        /// </summary>
        private void SelectRow()
        {
            DataRowView line = sourceGrid.CurrentRow == null ? null : sourceGrid.CurrentRow.DataBoundItem as DataRowView;
            if (line == null) return;
            DataTable one = line.Row.Table.Clone();
            one.ImportRow(line.Row);
            chosenGrid.ReferenceDataOperation = true;
            chosenGrid.GridDataSource = one;
            chosenGrid.ReferenceDataOperation = false;
        }
    }
}
