using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace ZENLEREX.Win.UserControl
{
    /// <summary>
    /// A choice input of a form, made from its style, whose items ("value=text;...") show value
    /// and text.
    /// </summary>
    public class InputComboBox : ComboBox
    {
        private readonly List<string> values = new List<string>();

        public InputComboBox(DataRow style)
        {
            Name = style["Name"].ToString();
            Tag = style;
            DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (string item in style["Items"].ToString().Split(';'))
            {
                string[] pair = item.Split('=');
                values.Add(pair[0]);
                Items.Add(pair[0] + " " + pair[1]);
            }
        }

        /// <summary>
        /// The value of the chosen item; null when none is chosen.
        /// </summary>
        public new object SelectedValue
        {
            get { return SelectedIndex < 0 ? null : values[SelectedIndex]; }
            set { SelectedIndex = values.IndexOf(Convert.ToString(value)); }
        }
    }
}
