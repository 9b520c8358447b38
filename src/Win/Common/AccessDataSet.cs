using System.Data;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// Builds the requests to the server and sends them.
    /// </summary>
    public class AccessDataSet
    {
        /// <summary>
        /// A request for one server operation: the operation code travels as the DataSet's name.
        /// </summary>
        public DataSet CreatInDataSet(string operationObjectCode)
        {
            return new DataSet(operationObjectCode);
        }

        /// <summary>
        /// A "QueryCondition" table of Name/Value rows, from name and value pairs.
        /// </summary>
        public static DataTable CreatConditionTable(params object[] nameValues)
        {
            DataTable condition = new DataTable("QueryCondition");
            condition.Columns.Add("Name");
            condition.Columns.Add("Value");
            for (int i = 0; i < nameValues.Length; i += 2)
                condition.Rows.Add(nameValues[i], nameValues[i + 1]);
            return condition;
        }

        /// <summary>
        /// Sends copies of the tables as the request of one operation; false with an "Exception"
        /// table in the result when the server refuses.
        /// </summary>
        public static bool Execute(string operationObjectCode, out DataSet result, params DataTable[] tables)
        {
            DataSet request = new AccessDataSet().CreatInDataSet(operationObjectCode);
            foreach (DataTable table in tables)
                if (table != null) request.Tables.Add(table.Copy());
            return StaticVariable.sZENLEREXWebService.Execute(request, out result);
        }

        /// <summary>
        /// The first message of a refused request.
        /// </summary>
        public static string ExceptionMessage(DataSet result)
        {
            return result.Tables["Exception"].Rows[0]["Message"].ToString();
        }
    }
}
