/*
 * Collects completion details for one outbound customs declaration and sends them to the web
 * service as a completion operation. Before the form loads, a caller sets
 * sCustomsDeclarationMainID and sBillType, and Load copies the ID into its input control. On OK
 * the inputs are validated, then packed as Name/Value rows of a QueryCondition table into the
 * request dataset and executed. On success the finisher and date are copied into public fields
 * that can be read after the form closes. On failure the server's exception message is shown, and
 * the form closes in either case.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Ft
{
	/// <summary>
	/// 出货报关单完成操作
	/// </summary>
	public class Ft_OutCustomsDeclarationFinish : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
        /// <summary>
        /// Must be assigned before the form loads, because the Load handler copies it into the
        /// CustomsDeclarationMainID control.
        /// </summary>
        public string sCustomsDeclarationMainID;
        /// <summary>
        /// Finisher, FinisherName and FinishDate are filled only after a successful Execute; after
        /// a failure they keep whatever value they had before.
        /// </summary>
        public string sFinisher;
        public string sFinisherName;
        public string sFinishDate;
       /// <summary>
       /// Sent as the BillType condition value just as it is; no control supplies it, so it must be
       /// set before OK is pressed.
       /// </summary>
       public  string sBillType;

		private System.ComponentModel.Container components = null;
		public Ft_OutCustomsDeclarationFinish()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// Ft_OutCustomsDeclarationFinish
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Ft_OutCustomsDeclarationFinish";
			this.Name = "Ft_OutCustomsDeclarationFinish";
			this.StateExplain = false;
			this.Load += new System.EventHandler(this.Ft_OutCustomsDeclarationFinish_Load);

		}
				
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			InputControlResume();
		}


		private void OkButton_Click(object sender, System.EventArgs e)
		{
            // When the base-class validation returns false, nothing is sent and the form stays
            // open.
            if (CreateQueryConditionString() == true)
            {
                DataSet OutEnterInDataSet = new AccessDataSet().CreatInDataSet("Ft_OutCustomsDeclaration_Finish");

                // Each condition is one row: Name holds a field code and Value the trimmed text of
                // the control with that name, giving six rows in all with BillType last.
                DataTable OperationTableIn = new DataTable("QueryCondition");
                OperationTableIn.Columns.Add("Name");
                OperationTableIn.Columns.Add("Value");

                DataRow QueryConditionRow = OperationTableIn.NewRow();
                QueryConditionRow["Name"] = "CustomsDeclarationMainID";
                QueryConditionRow["Value"] = FindControl("CustomsDeclarationMainID").Text.ToString().Trim();
                OperationTableIn.Rows.Add(QueryConditionRow);

            


              QueryConditionRow = OperationTableIn.NewRow();
                QueryConditionRow["Name"] = "Finisher";
                QueryConditionRow["Value"] = FindControl("Finisher").Text.ToString().Trim();
                OperationTableIn.Rows.Add(QueryConditionRow);

                QueryConditionRow = OperationTableIn.NewRow();
                QueryConditionRow["Name"] = "FinishDate";
                QueryConditionRow["Value"] = FindControl("FinishDate").Text.ToString().Trim();
                OperationTableIn.Rows.Add(QueryConditionRow);


                QueryConditionRow = OperationTableIn.NewRow();
                QueryConditionRow["Name"] = "CustomsNumber";
                QueryConditionRow["Value"] = FindControl("CustomsNumber").Text.ToString().Trim();
                OperationTableIn.Rows.Add(QueryConditionRow);

                QueryConditionRow = OperationTableIn.NewRow();
                QueryConditionRow["Name"] = "FtDate";
                QueryConditionRow["Value"] = FindControl("FtDate").Text.ToString().Trim();
                OperationTableIn.Rows.Add(QueryConditionRow);

                QueryConditionRow = OperationTableIn.NewRow();
                QueryConditionRow["Name"] = "BillType";
                QueryConditionRow["Value"] = sBillType;
                OperationTableIn.Rows.Add(QueryConditionRow);

                 


                 OutEnterInDataSet.Tables.Add(OperationTableIn);
                DataSet OutEnterOutDataSet;
                // Execute returns false on failure and fills the out dataset, whose Exception
                // table's first row carries the message shown below.
                if (StaticVariable.sZENLEREXWebService.Execute(OutEnterInDataSet, out OutEnterOutDataSet))
                {
                    sFinisher = FindControl("Finisher").Text.ToString().Trim();
                    sFinisherName = FindControl("FinisherName").Text.ToString().Trim();
                    sFinishDate = FindControl("FinishDate").Text.ToString().Trim();
                }
                else
                {
                    MessageWindow.Show(OutEnterOutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                // Reached after both success and failure, so an error dialog is followed by the
                // form closing.
                Close();
                 

            }

		}

        private void Ft_OutCustomsDeclarationFinish_Load(object sender, System.EventArgs e)
        {
            FindControl("CustomsDeclarationMainID").Text = sCustomsDeclarationMainID;
        }



	}
}
