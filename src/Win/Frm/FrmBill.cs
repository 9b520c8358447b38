using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// A bill form: a toolbar, the header inputs and a grid of lines, named by the styles data,
    /// in one of three states (Builder adds, 1 edits, Modify browses), stored through the server.
    /// </summary>
    public class FrmBill : FrmBase
    {
        protected ToolBar toolBarBase = new ToolBar();
        protected ImageList imageListBase = new ImageList();
        private readonly GridInput grid = new GridInput();
        private Panel inputs = new Panel();
        private string stylesCode;
        private int operationState = DataEditOperationType.Modify;
        private object changedInput;

        public string BillCodeObjectCode = "";
        public string BillIdNumberCode = "";
        public string BillIDObjectCode = "";
        public string CheckObjectCode = "";
        public string GetKyYearPeriodDateObjectCode = "";
        public string QueryConditionObjectCode = "";
        public string ServerAbandonCheckOperationObjectCode = "";
        public string ServerCheckOperationObjectCode = "";
        public string ServerDelOperationObjectCode = "";
        public string ServerInsertOperationObjectCode = "";
        public string ServerQueryOperationObjectCode = "";
        public string ServerUpdateOperationObjectCode = "";
        public string MainTableName = "MainTable";
        public string GridInputName = "GridInput";

        /// <summary>
        /// Set when the form opens in add state filled from the bill that QueryCondition names.
        /// </summary>
        public bool Copy;

        /// <summary>
        /// Names the bill shown: a Name/Value row of QueryConditionObjectCode and its value.
        /// </summary>
        public DataTable QueryCondition;

        /// <summary>
        /// The list's results, walked by HeadPage, TopPage, DownPage and EndPage.
        /// </summary>
        public DataTable QueryData;

        public event EventHandler OperationStateChange;

        /// <summary>
        /// Raised when a user leaves a header input whose text changed.
        /// </summary>
        public event EventHandler InputTextTextChangedLeave;

        public event GridInput.RowChangeEventHandler InputGridCellEditChange
        {
            add { grid.CellEditChange += value; }
            remove { grid.CellEditChange -= value; }
        }

        public event RangeEventHandler InputGridAfterRowColChange
        {
            add { grid.AfterRowColChange += value; }
            remove { grid.AfterRowColChange -= value; }
        }

        public FrmBill()
        {
            KeyPreview = true;
            toolBarBase.ImageList = imageListBase;
            toolBarBase.TextAlign = ToolBarTextAlign.Right;
            grid.Name = GridInputName;
            grid.Dock = DockStyle.Fill;
            Controls.AddRange(new Control[] { grid, toolBarBase });
        }

        /// <summary>
        /// Without toolbar art the buttons take the size of their text.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (imageListBase.Images.Count == 0) toolBarBase.ButtonSize = System.Drawing.Size.Empty;
            base.OnLoad(e);
        }

        public string InputTextStylesCode
        {
            get { return stylesCode; }
            set
            {
                stylesCode = value;
                inputs = CreateInputs(value, 3);
                toolBarBase.SendToBack();
                grid.BringToFront();
                grid.CreateColumns(value);
                foreach (Control input in Inputs(inputs))
                {
                    input.TextChanged += delegate(object sender, EventArgs e) { changedInput = sender; };
                    input.Leave += delegate(object sender, EventArgs e)
                    {
                        if (changedInput != sender) return;
                        changedInput = null;
                        if (InputTextTextChangedLeave != null) InputTextTextChangedLeave(sender, e);
                    };
                }
                BillInputControlResume();
                EditState();
            }
        }

        /// <summary>
        /// Builder adds, 1 edits, Modify browses. A change opens or closes the inputs, empties them
        /// for a new bill, and raises OperationStateChange.
        /// </summary>
        public int OperationState
        {
            get { return operationState; }
            set
            {
                if (value == operationState) return;
                operationState = value;
                if (value == DataEditOperationType.Builder) BillInputControlResume();
                EditState();
                if (OperationStateChange != null) OperationStateChange(this, EventArgs.Empty);
            }
        }

        private void EditState()
        {
            bool browse = operationState == DataEditOperationType.Modify;
            foreach (Control input in Inputs(inputs))
                input.Enabled = !browse && !CommonProcess.Flag(input.Tag, "L");
            foreach (DataGridViewColumn column in grid.Columns)
                column.ReadOnly = browse || CommonProcess.Flag(column.Tag, "L");
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = !browse;
        }

        /// <summary>
        /// The bill in the inputs and the grid: a MainTableName row and the "DetailTable" lines.
        /// </summary>
        protected DataSet GetBillData
        {
            get
            {
                DataSet bill = new DataSet();
                DataTable main = bill.Tables.Add(MainTableName);
                DataRow row = main.NewRow();
                foreach (Control input in Inputs(inputs))
                {
                    main.Columns.Add(input.Name);
                    row[input.Name] = InputValue(input);
                }
                main.Rows.Add(row);
                DataTable lines = grid.GridDataSource;
                lines.TableName = "DetailTable";
                bill.Tables.Add(lines);
                return bill;
            }
        }

        /// <summary>
        /// Shows the first row of the MainTableName table in the inputs, and, unless the data is
        /// quoted (already put in the grid), its "DetailTable" lines. A copy keeps the inputs that
        /// the system sets, so the new bill keeps its own ID and code, unchecked and unfinished.
        /// </summary>
        protected void BillBrowseData(DataSet data, bool reference)
        {
            DataTable main = data.Tables[MainTableName];
            if (main.Rows.Count > 0)
                foreach (Control input in Inputs(inputs))
                    if (main.Columns.Contains(input.Name) && !(Copy && CommonProcess.Flag(input.Tag, "L")))
                        SetInputValue(input, main.Rows[0][input.Name].ToString());
            if (!reference) grid.GridDataSource = data.Tables["DetailTable"];
        }

        /// <summary>
        /// Puts the inputs back to their defaults and empties the lines.
        /// </summary>
        protected void BillInputControlResume()
        {
            InputResume(inputs);
            grid.GridDataSource = null;
        }

        /// <summary>
        /// Tells the user of a required value that is missing, or of a bill date that is no date.
        /// </summary>
        protected bool BillDataValidity()
        {
            if (!InputValidity(inputs) || !grid.DataValidity()) return false;
            DateTime billDate;
            if (DateTime.TryParse(FindControl(GetKyYearPeriodDateObjectCode).Text, out billDate)) return true;
            MessageWindow.Show("单据日期不是有效的日期！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Reads the bill that QueryCondition names; false with no result when it names none.
        /// </summary>
        protected bool QueryOperation(string operationObjectCode, out DataSet result)
        {
            result = null;
            if (QueryCondition == null || QueryCondition.Rows.Count == 0) return false;
            return AccessDataSet.Execute(operationObjectCode, out result, QueryCondition);
        }

        /// <summary>
        /// Stores the bill; QueryCondition then names it.
        /// </summary>
        protected bool SaveOperation(string operationObjectCode, DataSet bill, out DataSet result)
        {
            if (!AccessDataSet.Execute(operationObjectCode, out result, bill.Tables[MainTableName], bill.Tables["DetailTable"])) return false;
            QueryCondition = AccessDataSet.CreatConditionTable(QueryConditionObjectCode, FindControl(QueryConditionObjectCode).Text);
            return true;
        }

        /// <summary>
        /// Removes the bill that QueryCondition names, from the server and from QueryData;
        /// QueryCondition then names a neighbour in QueryData, or is null when none is left.
        /// </summary>
        protected bool DeleteOperation(string operationObjectCode, out DataSet result)
        {
            if (!AccessDataSet.Execute(operationObjectCode, out result, QueryCondition)) return false;
            int index = CurrentIndex();
            if (index >= 0) QueryData.Rows.RemoveAt(index);
            QueryCondition = null;
            if (QueryData != null) MoveTo(Math.Max(0, Math.Min(index, QueryData.Rows.Count - 1)));
            return true;
        }

        protected bool CheckOperation(string operationObjectCode, DataTable checkData, out DataSet result)
        {
            return AccessDataSet.Execute(operationObjectCode, out result, checkData);
        }

        protected bool HeadPage()
        {
            return MoveTo(0);
        }

        protected bool TopPage()
        {
            int index = CurrentIndex();
            return index > 0 && MoveTo(index - 1);
        }

        protected bool DownPage()
        {
            int index = CurrentIndex();
            return index >= 0 && MoveTo(index + 1);
        }

        protected bool EndPage()
        {
            return QueryData != null && MoveTo(QueryData.Rows.Count - 1);
        }

        /// <summary>
        /// The row of QueryData that QueryCondition names; -1 when none.
        /// </summary>
        private int CurrentIndex()
        {
            if (QueryData == null || QueryCondition == null || QueryCondition.Rows.Count == 0) return -1;
            for (int i = 0; i < QueryData.Rows.Count; i++)
                if (QueryData.Rows[i][QueryConditionObjectCode].ToString() == QueryCondition.Rows[0]["Value"].ToString()) return i;
            return -1;
        }

        private bool MoveTo(int index)
        {
            if (QueryData == null || index < 0 || index >= QueryData.Rows.Count) return false;
            QueryCondition = AccessDataSet.CreatConditionTable(QueryConditionObjectCode, QueryData.Rows[index][QueryConditionObjectCode]);
            return true;
        }

        /// <summary>
        /// Takes a new bill ID and code from the company's number sequence on the server; the bill
        /// date (today when empty) and the prefix go into the code; a preview takes no number.
        /// </summary>
        protected bool GetBillIdCode(string companyId, string numberCode, string billDate, string prefix, bool preview, out string billId, out string billCode)
        {
            DataSet result;
            billId = billCode = null;
            if (!AccessDataSet.Execute("Sys_GetBillIdCode", out result, AccessDataSet.CreatConditionTable("CompanyID", companyId, "NumberCode", numberCode, "BillDate", billDate, "Prefix", prefix, "Preview", preview.ToString())))
            {
                MessageWindow.Show(AccessDataSet.ExceptionMessage(result), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            billId = result.Tables[0].Rows[0]["BillID"].ToString();
            billCode = result.Tables[0].Rows[0]["BillCode"].ToString();
            return true;
        }
    }
}
