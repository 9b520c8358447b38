using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// A list form: a toolbar, a title bar that shows the query condition, and a grid of the
    /// query's results.
    /// </summary>
    public class FrmList : Form
    {
        protected ToolBar toolBarBase = new ToolBar();
        protected ImageList imageListBase = new ImageList();
        protected Panel TitleBar = new Panel();
        protected GridQuery gridQuery1 = new GridQuery();
        private string stylesCode;

        /// <summary>
        /// The condition that names the selected row: its BrowseQueryConditionColmnsCode value.
        /// </summary>
        protected DataTable BrowseRowQueryCondition = AccessDataSet.CreatConditionTable();

        /// <summary>
        /// The last query condition; null before any query.
        /// </summary>
        public DataTable QueryCondition;

        /// <summary>
        /// The last query's results, shown in the grid.
        /// </summary>
        public DataTable QueryReturnTable;

        public string BrowseQueryConditionColmnsCode = "";
        public string QueryReturnTableName = "";
        public string ServerQueryOperationObjectCode = "";

        public FrmList()
        {
            KeyPreview = true;
            toolBarBase.ImageList = imageListBase;
            toolBarBase.TextAlign = ToolBarTextAlign.Right;
            Label condition = new Label();
            condition.Name = "QueryCondition";
            condition.Dock = DockStyle.Fill;
            condition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            TitleBar.Controls.Add(condition);
            TitleBar.Dock = DockStyle.Top;
            TitleBar.Height = 24;
            gridQuery1.Dock = DockStyle.Fill;
            Controls.AddRange(new Control[] { gridQuery1, TitleBar, toolBarBase });
        }

        public string InputControlsStylesCode
        {
            get { return stylesCode; }
            set
            {
                stylesCode = value;
                gridQuery1.CreateColumns(value);
            }
        }

        /// <summary>
        /// Points BrowseRowQueryCondition at the selected row; no row leaves it empty.
        /// </summary>
        protected void UpdateBrowseRowQueryCondition()
        {
            BrowseRowQueryCondition.Rows.Clear();
            if (gridQuery1.Row >= gridQuery1.Rows.Fixed && gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode] != null)
                BrowseRowQueryCondition.Rows.Add(BrowseQueryConditionColmnsCode, gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode]);
        }

        /// <summary>
        /// Runs QueryCondition on the server and shows the results.
        /// </summary>
        protected void QueryOperation()
        {
            DataSet result;
            if (AccessDataSet.Execute(ServerQueryOperationObjectCode, out result, QueryCondition))
            {
                QueryReturnTable = result.Tables[QueryReturnTableName];
                gridQuery1.DataSource = QueryReturnTable;
            }
            else
                MessageWindow.Show(AccessDataSet.ExceptionMessage(result), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
