// Stand-in for the ZENLEREX server that the client's web-service proxy calls: an in-process
// replacement that runs each operation against a DataSet kept in an XML data file. It keeps the
// proxy's one call, Execute(in, out): the operation code is the request DataSet's name, a
// "QueryCondition" table of Name/Value rows carries the values, and a failure answers false with
// an "Exception" table (column "Message").
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace ZENLEREX.WebService
{
    public class ZENLEREXWebService
    {
        private const string Key = "CustomsDeclarationMainID";
        private readonly string dataFile;
        private readonly DataSet data = new DataSet("ZENLEREXData");

        public ZENLEREXWebService(string dataFile)
        {
            this.dataFile = dataFile;
            if (File.Exists(dataFile)) data.ReadXml(dataFile);
        }

        public bool Execute(DataSet inData, out DataSet outData)
        {
            outData = new DataSet();
            DataTable condition = inData.Tables["QueryCondition"];
            try
            {
                switch (inData.DataSetName)
                {
                    case "Sys_SignIn":
                        outData.Tables.Add(Select(Table("Users", null), condition, "User", true));
                        if (outData.Tables[0].Rows.Count == 0) throw new Exception("用户不存在！");
                        return true;
                    case "Sys_Security":
                        if (Select(Table("Rights", null), condition, "Rights", true).Rows.Count == 0)
                            throw new Exception("您没有此项操作的权限！");
                        return true;
                    case "Sys_GetBillIdCode":
                        outData.Tables.Add(NextBillIdCode(condition));
                        break;
                    case "Ft_OutCustomsDeclaration_ConditionQuery":
                        outData.Tables.Add(Select(Table("MainTable", null), condition, "ReturnTable", false));
                        return true;
                    case "Ft_OutCustomsDeclaration_QuoteQuery":
                        outData.Tables.Add(Select(Table("WorkOrderLine", null), condition, "ReturnTable", false));
                        return true;
                    case "Ft_OutCustomsCarryInfo_CarryInfoQuery":
                        outData.Tables.Add(Select(Table("CarryInfoLine", null), condition, "ReturnTable", false));
                        return true;
                    case "Ft_OutCustomsDeclaration_QueryOne":
                        outData.Tables.Add(Select(Declaration(condition).Table, condition, "MainTable", true));
                        outData.Tables.Add(Select(Table("DetailTable", null), condition, "DetailTable", true));
                        return true;
                    case "Ft_OutCustomsDeclaration_Insert":
                        DataRow main = inData.Tables["MainTable"].Rows[0];
                        if (Table("MainTable", null).Rows.Cast<DataRow>().Any(r => r[Key].ToString() == main[Key].ToString()))
                            throw new Exception("单据编号已存在！");
                        Store(inData);
                        break;
                    case "Ft_OutCustomsDeclaration_Update":
                        Remove(Declaration(Condition(Key, inData.Tables["MainTable"].Rows[0][Key])));
                        Store(inData);
                        break;
                    case "Ft_OutCustomsDeclaration_Delete":
                        Remove(Declaration(condition));
                        break;
                    case "Ft_OutCustomsDeclaration_Check":
                    case "Ft_OutCustomsDeclaration_AbandonCheck":
                        Set(Declaration(condition), condition, "Checker", "CheckDate");
                        break;
                    case "Ft_OutCustomsDeclaration_Finish":
                    case "Ft_OutCustomsDeclaration_UnFinish":
                        Set(Declaration(condition), condition, "Finisher", "FinishDate", "CustomsNumber", "FtDate");
                        break;
                    default:
                        throw new Exception("未知的操作：" + inData.DataSetName);
                }
                data.WriteXml(dataFile, XmlWriteMode.WriteSchema);
                return true;
            }
            catch (Exception ex)
            {
                outData = new DataSet();
                outData.Tables.Add("Exception").Columns.Add("Message");
                outData.Tables["Exception"].Rows.Add(ex.Message);
                return false;
            }
        }

        /// <summary>The stored table of that name, with the columns of the given table added.</summary>
        private DataTable Table(string name, DataTable shape)
        {
            if (!data.Tables.Contains(name))
            {
                data.Tables.Add(name);
                if (name.EndsWith("Table")) data.Tables[name].Columns.Add(Key);
            }
            DataTable table = data.Tables[name];
            if (shape != null)
                foreach (DataColumn column in shape.Columns)
                    if (!table.Columns.Contains(column.ColumnName)) table.Columns.Add(column.ColumnName, column.DataType);
            return table;
        }

        /// <summary>
        /// Copies the rows that meet every condition row: equal values when exact, otherwise a
        /// column that contains the value, or a date on or after (Name + "From") or on or before
        /// (Name + "To") it. Conditions that name no column of the table are passed over.
        /// </summary>
        private static DataTable Select(DataTable table, DataTable condition, string resultName, bool exact)
        {
            DataTable result = table.Clone();
            result.TableName = resultName;
            foreach (DataRow row in table.Rows)
                if (condition == null || condition.Rows.Cast<DataRow>().All(c => Meets(row, c["Name"].ToString(), c["Value"].ToString(), exact)))
                    result.ImportRow(row);
            return result;
        }

        private static bool Meets(DataRow row, string name, string value, bool exact)
        {
            string column = name.EndsWith("From") ? name.Substring(0, name.Length - 4) : name.EndsWith("To") ? name.Substring(0, name.Length - 2) : name;
            if (!row.Table.Columns.Contains(column)) return true;
            string cell = row[column].ToString();
            if (column != name)
            {
                int compare = DateTime.Parse(cell).Date.CompareTo(DateTime.Parse(value).Date);
                return name.EndsWith("From") ? compare >= 0 : compare <= 0;
            }
            return exact ? cell == value : cell.Contains(value);
        }

        private static DataTable Condition(string name, object value)
        {
            DataTable condition = new DataTable("QueryCondition");
            condition.Columns.Add("Name");
            condition.Columns.Add("Value");
            condition.Rows.Add(name, value);
            return condition;
        }

        private static string Value(DataTable condition, string name)
        {
            DataRow row = condition.Rows.Cast<DataRow>().FirstOrDefault(c => c["Name"].ToString() == name);
            return row == null ? "" : row["Value"].ToString();
        }

        private DataRow Declaration(DataTable condition)
        {
            string id = Value(condition, Key);
            DataRow row = Table("MainTable", null).Rows.Cast<DataRow>().FirstOrDefault(r => r[Key].ToString() == id);
            if (row == null) throw new Exception("单据不存在！");
            return row;
        }

        private void Store(DataSet bill)
        {
            Table("MainTable", bill.Tables["MainTable"]).ImportRow(bill.Tables["MainTable"].Rows[0]);
            DataTable lines = Table("DetailTable", bill.Tables["DetailTable"]);
            foreach (DataRow line in bill.Tables["DetailTable"].Rows)
            {
                lines.ImportRow(line);
                lines.Rows[lines.Rows.Count - 1][Key] = bill.Tables["MainTable"].Rows[0][Key];
            }
        }

        private void Remove(DataRow main)
        {
            foreach (DataRow line in Table("DetailTable", null).Select().Where(r => r[Key].ToString() == main[Key].ToString()))
                line.Delete();
            main.Delete();
            data.AcceptChanges();
        }

        /// <summary>
        /// Sets the named fields from the condition, or clears them where it holds none; the first
        /// names a person, whose name goes beside the code.
        /// </summary>
        private void Set(DataRow main, DataTable condition, params string[] names)
        {
            foreach (string name in names) main[name] = Value(condition, name);
            DataRow user = Table("Users", null).Rows.Cast<DataRow>().FirstOrDefault(r => r["UserCode"].ToString() == main[names[0]].ToString());
            main[names[0] + "Name"] = user == null ? "" : user["UserName"];
        }

        /// <summary>
        /// The next number of a company's sequence: the bill ID joins company, sequence and number,
        /// the code is the prefix, the bill date's year and month and the number. A preview takes
        /// no number.
        /// </summary>
        private DataTable NextBillIdCode(DataTable condition)
        {
            if (!data.Tables.Contains("NumberSequence"))
            {
                DataTable table = data.Tables.Add("NumberSequence");
                table.Columns.Add("CompanyID");
                table.Columns.Add("NumberCode");
                table.Columns.Add("LastNumber", typeof(int));
            }
            DataTable sequences = data.Tables["NumberSequence"];
            string company = Value(condition, "CompanyID");
            string numberCode = Value(condition, "NumberCode");
            DataRow sequence = sequences.Rows.Cast<DataRow>().FirstOrDefault(r => r["CompanyID"].ToString() == company && r["NumberCode"].ToString() == numberCode)
                ?? sequences.Rows.Add(company, numberCode, 0);
            int number = (int)sequence["LastNumber"] + 1;
            if (Value(condition, "Preview") != true.ToString()) sequence["LastNumber"] = number;
            string date = Value(condition, "BillDate");
            DataTable result = new DataTable("BillIdCode");
            result.Columns.Add("BillID");
            result.Columns.Add("BillCode");
            result.Rows.Add(company + numberCode + number.ToString("000000"),
                Value(condition, "Prefix") + (date == "" ? DateTime.Now : DateTime.Parse(date)).ToString("yyMM") + company + number.ToString("0000"));
            return result;
        }
    }
}
