/*
 * Lets the user choose a single row from the inherited grid and return it to the caller.
 * InitializeComponent sets the base form's query object code, style code and return-table name,
 * and wires OK to OkButton_Click, which validates the grid, checks the row count and returns the
 * table in SelectData before closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENLEREX.Client.Ft
{
	public class Ft_OutCustomsDeclarationDsc : ZENLEREX.Win.Frm.FrmBillDataSourceConsult
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Ft_OutCustomsDeclarationDsc()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.AllSelectButton.Name = "AllSelectButton";
			this.AllClearButton.Name = "AllClearButton";
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.CancelOperationButton.Name = "CancelOperationButton";
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);										
			this.ClientSize = new System.Drawing.Size(592, 325);
			this.InputTextStylesCode = "Ft_OutCustomsDeclarationDsc";
			this.Name = "Ft_OutCustomsDeclarationDsc";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Ft_OutCustomsDeclaration_QuoteQuery";
		}
		#endregion

		/// <summary>
		/// OK确认按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// If grid validation fails, the handler stops here and the dialog stays open, without
			// a message from this method.
			if (!((ZENLEREX.Win.UserControl.GridInput)FindControl(GridName)).DataValidity())
				return;
			DataTable dt = ((ZENLEREX.Win.UserControl.GridInput)FindControl(GridName)).GridDataSource;
			// Only a single row is accepted; zero rows and two or more rows each show their own
			// error and keep the dialog open.
			if (dt.Rows.Count==0)
				ZENLEREX.Win.Common.MessageWindow.Show("请选定一条作业单分录！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else if (dt.Rows.Count>1)
				ZENLEREX.Win.Common.MessageWindow.Show("只能选定一条作业单分录！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
			{
				SelectData = new DataSet();
				// The table must not already belong to another DataSet, or DataTableCollection.Add
				// throws.
				SelectData.Tables.Add(dt);
				Close();
			}
		}
		
	}
}
