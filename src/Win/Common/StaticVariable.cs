using System;
using ZENLEREX.WebService;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// The values that every form shares: the signed-in user, the server and the message title.
    /// </summary>
    public class StaticVariable
    {
        public static string MessageBoxTitle = "系统提示";
        public static string OperationUserCode = "";
        public static string OperationUserName = "";
        public static ZENLEREXWebService sZENLEREXWebService;

        /// <summary>
        /// The current date and time.
        /// </summary>
        public static DateTime NewDateTime
        {
            get { return DateTime.Now; }
        }
    }
}
