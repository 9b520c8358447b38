using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// What the forms share: inputs made from the styles data, their defaults and required values.
    /// </summary>
    public class FrmBase : Form
    {
        /// <summary>
        /// The control of that name anywhere on the form; null when there is none.
        /// </summary>
        public Control FindControl(string name)
        {
            return Controls.Find(name, true).FirstOrDefault();
        }

        /// <summary>
        /// A panel, docked on top, of a captioned input for each input style of the styles code.
        /// </summary>
        protected Panel CreateInputs(string stylesCode, int columns)
        {
            Panel panel = new Panel();
            panel.Dock = DockStyle.Top;
            DataRow[] styles = CommonProcess.Styles(stylesCode, "I");
            for (int i = 0; i < styles.Length; i++)
            {
                Label label = new Label();
                label.Text = styles[i]["Caption"] + (CommonProcess.Flag(styles[i], "R") ? "*" : "");
                label.TextAlign = ContentAlignment.MiddleRight;
                label.SetBounds(8 + i % columns * 230, 8 + i / columns * 28, 84, 22);
                Control input = styles[i]["Type"].ToString() == "C" ? (Control)new InputComboBox(styles[i]) : new InputBox(styles[i]);
                input.SetBounds(96 + i % columns * 230, 8 + i / columns * 28, 130, 22);
                input.Enabled = !CommonProcess.Flag(styles[i], "L");
                panel.Controls.Add(label);
                panel.Controls.Add(input);
            }
            panel.Height = 12 + (styles.Length + columns - 1) / columns * 28;
            Controls.Add(panel);
            return panel;
        }

        /// <summary>
        /// The inputs of a panel made by CreateInputs.
        /// </summary>
        protected static Control[] Inputs(Panel panel)
        {
            return panel.Controls.Cast<Control>().Where(c => c.Tag is DataRow).ToArray();
        }

        protected static string InputValue(Control input)
        {
            InputComboBox choice = input as InputComboBox;
            return choice == null ? input.Text : System.Convert.ToString(choice.SelectedValue);
        }

        protected static void SetInputValue(Control input, string value)
        {
            InputComboBox choice = input as InputComboBox;
            if (choice == null) input.Text = value;
            else choice.SelectedValue = value;
        }

        /// <summary>
        /// A condition of a Name/Value row for each input of the panel that holds a value.
        /// </summary>
        protected static DataTable InputCondition(Panel panel)
        {
            DataTable condition = AccessDataSet.CreatConditionTable();
            foreach (Control input in Inputs(panel))
                if (InputValue(input).Trim() != "") condition.Rows.Add(input.Name, InputValue(input).Trim());
            return condition;
        }

        /// <summary>
        /// Puts each input of the panel back to its default: its style's value, or the signed-in
        /// user (@UserCode), that user's name (@UserName) or today (@Today).
        /// </summary>
        protected static void InputResume(Panel panel)
        {
            foreach (Control input in Inputs(panel))
            {
                string value = ((DataRow)input.Tag)["Default"].ToString();
                if (value == "@UserCode") value = StaticVariable.OperationUserCode;
                if (value == "@UserName") value = StaticVariable.OperationUserName;
                if (value == "@Today") value = StaticVariable.NewDateTime.ToShortDateString();
                SetInputValue(input, value);
            }
        }

        /// <summary>
        /// Tells the user of the first required input that is empty.
        /// </summary>
        protected static bool InputValidity(Panel panel)
        {
            foreach (Control input in Inputs(panel))
                if (CommonProcess.Flag(input.Tag, "R") && InputValue(input).Trim() == "")
                {
                    MessageWindow.Show(((DataRow)input.Tag)["Caption"] + "不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    input.Focus();
                    return false;
                }
            return true;
        }
    }
}
