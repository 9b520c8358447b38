using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// The message box of every form.
    /// </summary>
    public class MessageWindow
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
