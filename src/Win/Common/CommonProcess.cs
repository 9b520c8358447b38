using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// Shows data in controls, and reads the styles data that names each form's inputs and grid columns.
    /// </summary>
    public class CommonProcess
    {
        private static DataTable styles;

        /// <summary>
        /// Shows the text in the control of that name inside the container.
        /// </summary>
        public void BrowseRowData(Control container, string controlName, string text)
        {
            foreach (Control control in container.Controls.Find(controlName, true))
                control.Text = text;
        }

        /// <summary>
        /// The styles of one styles code and kind (I inputs, G grid columns), from Styles.txt.
        /// </summary>
        public static DataRow[] Styles(string stylesCode, string kind)
        {
            if (styles == null)
            {
                styles = new DataTable("Styles");
                foreach (string column in new string[] { "StylesCode", "Kind", "Name", "Caption", "Type", "Flags", "Default", "Items" })
                    styles.Columns.Add(column);
                foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Styles.txt")))
                    if (line.Trim() != "" && !line.StartsWith("#")) styles.Rows.Add(line.Split('\t'));
            }
            return styles.Rows.Cast<DataRow>().Where(r => r["StylesCode"].ToString() == stylesCode && r["Kind"].ToString() == kind).ToArray();
        }

        /// <summary>
        /// Whether a style carries the flag (R required, L kept by the system, S summed).
        /// </summary>
        public static bool Flag(object style, string flag)
        {
            DataRow row = style as DataRow;
            return row != null && row["Flags"].ToString().Contains(flag);
        }
    }
}
