using System.Data;
using System.Windows.Forms;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// A dialog of inputs named by the styles data, whose OK turns them into a query condition.
    /// </summary>
    public class FrmQueryConditionInput : FrmBase
    {
        protected Button OkButton = new Button();
        protected Button DefaultButton = new Button();
        private readonly Label explain = new Label();
        private Panel inputs;
        private string stylesCode;
        private bool stateExplain = true;

        /// <summary>
        /// The condition that OK built: a Name/Value row for each input that holds a value; null
        /// until then.
        /// </summary>
        public DataTable QueryCondition;

        /// <summary>
        /// The condition that OK built, as the user reads it.
        /// </summary>
        public string TitleCondition = "";

        public FrmQueryConditionInput()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            OkButton.Text = "确定";
            OkButton.SetBounds(0, 8, 76, 26);
            DefaultButton.Text = "默认";
            DefaultButton.Visible = false;
            DefaultButton.SetBounds(0, 40, 76, 26);
            explain.Text = "带 * 的为必填项";
            explain.Dock = DockStyle.Bottom;
            explain.Height = 24;
            Controls.AddRange(new Control[] { OkButton, DefaultButton, explain });
        }

        /// <summary>
        /// The buttons stand at the right of the inputs.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            OkButton.Left = DefaultButton.Left = ClientSize.Width - 84;
            base.OnLoad(e);
        }

        public string InputControlsStylesCode
        {
            get { return stylesCode; }
            set
            {
                stylesCode = value;
                inputs = CreateInputs(value, 1);
                InputResume(inputs);
            }
        }

        /// <summary>
        /// Whether the line that explains the marks is shown.
        /// </summary>
        public bool StateExplain
        {
            get { return stateExplain; }
            set { explain.Visible = stateExplain = value; }
        }

        protected void InputControlResume()
        {
            InputResume(inputs);
        }

        /// <summary>
        /// Builds QueryCondition and TitleCondition from the inputs; false, with a message, while
        /// a required input is empty.
        /// </summary>
        protected bool CreateQueryConditionString()
        {
            if (!InputValidity(inputs)) return false;
            QueryCondition = InputCondition(inputs);
            TitleCondition = "";
            foreach (DataRow row in QueryCondition.Rows)
                TitleCondition += ((DataRow)FindControl(row["Name"].ToString()).Tag)["Caption"] + "：" + row["Value"] + "  ";
            return true;
        }
    }
}
