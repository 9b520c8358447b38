using System;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.WebService;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Ft
{
    /// <summary>
    /// The program's start: signs in as the user that the setting UserCode names (a plain
    /// stand-in for the sign-in screen), on the server stand-in with the data file that the
    /// setting DataFile names, and opens the list of outbound customs declarations.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Form list = Start(ConfigurationManager.AppSettings["UserCode"], ConfigurationManager.AppSettings["DataFile"]);
            if (list != null) Application.Run(list);
        }

        /// <summary>
        /// Wires the server and the user; null, with a message, when the server knows no such user.
        /// </summary>
        public static Form Start(string userCode, string dataFile)
        {
            StaticVariable.sZENLEREXWebService = new ZENLEREXWebService(dataFile);
            DataSet result;
            if (!AccessDataSet.Execute("Sys_SignIn", out result, AccessDataSet.CreatConditionTable("UserCode", userCode)))
            {
                MessageWindow.Show(AccessDataSet.ExceptionMessage(result), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            StaticVariable.OperationUserCode = userCode;
            StaticVariable.OperationUserName = result.Tables["User"].Rows[0]["UserName"].ToString();
            return new Ft_OutCustomsDeclarationList();
        }
    }
}
