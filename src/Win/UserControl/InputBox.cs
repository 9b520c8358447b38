using System.Data;
using System.Windows.Forms;

namespace ZENLEREX.Win.UserControl
{
    /// <summary>
    /// A text input of a form, made from its style.
    /// </summary>
    public class InputBox : TextBox
    {
        public InputBox(DataRow style)
        {
            Name = style["Name"].ToString();
            Tag = style;
        }
    }
}
