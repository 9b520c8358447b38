using System;
using System.Data;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// Rights and money rules.
    /// </summary>
    public class CommonFunction
    {
        /// <summary>
        /// Asks the server whether the signed-in user holds the right; tells the user when not.
        /// </summary>
        public static bool Security(string securityCode)
        {
            DataSet result;
            if (AccessDataSet.Execute("Sys_Security", out result, AccessDataSet.CreatConditionTable("UserCode", StaticVariable.OperationUserCode, "SecurityCode", securityCode)))
                return true;
            MessageWindow.Show(AccessDataSet.ExceptionMessage(result), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// Money rounded to 2 places, halves away from zero.
        /// </summary>
        public static decimal MoneyDeci(decimal money)
        {
            return Math.Round(money, 2, MidpointRounding.AwayFromZero);
        }
    }
}
