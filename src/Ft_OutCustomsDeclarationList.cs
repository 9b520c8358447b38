/*
 * Lists outbound customs declarations in a grid and routes toolbar clicks and shortcut keys to
 * add, copy, browse, query, refresh, help and exit actions. The designer names the server query
 * operation, the ReturnTable result table and the CustomsDeclarationMainID key column that the
 * base list class works with. Add, copy and browse open Ft_OutCustomsDeclarationEdit with the
 * current row's condition and the whole result table. That form opens as an MDI child when this
 * form has an MDI parent and as a modal dialog otherwise. Query shows Ft_OutCustomsDeclarationQc
 * and keeps its condition, which Refresh reuses. Add and copy pass a permission check whether they
 * come from the toolbar or the keyboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Ft
{
	/// <summary>
	/// 出货报关单查询
	/// </summary>
	public class Ft_OutCustomsDeclarationList : ZENLEREX.Win.Frm.FrmList
	{
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton CopyButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton BrowseButton;
        private System.Windows.Forms.ToolBarButton QueryButton;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        public Ft_OutCustomsDeclarationList()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_OutCustomsDeclarationList));
            this.CopyButton = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.BrowseButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridBaseSetQuery_DoubleClick);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BrowseButton,
            this.CopyButton,
            this.AddButton,
            this.toolBarButton5,
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1176, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            this.TitleBar.Name = "TitleBar";
            // 
            // CopyButton
            // 
            
            this.CopyButton.ImageIndex = 7;
            this.CopyButton.Tag = "CopyButton";
            this.CopyButton.Text = "复制";
            this.CopyButton.ToolTipText = "通过复制当前单据内容来新增一张单据(Ctrl+C)";
            // 
            // AddButton
            // 
            
            this.AddButton.ImageIndex = 3;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            // 
            // toolBarButton5
            // 
            
            this.toolBarButton5.Pushed = true;
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // RefreshButton
            // 
            
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.ToolTipText = "刷新当前表格内容";
            // 
            // toolBarButton4
            // 
            
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SysHelpButton
            // 
            
            this.SysHelpButton.ImageIndex = 9;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ExitButton
            // 
            
            this.ExitButton.ImageIndex = 10;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // BrowseButton
            // 
            
            this.BrowseButton.ImageIndex = 6;
            this.BrowseButton.Tag = "BrowseButton";
            this.BrowseButton.Text = "浏览";
            this.BrowseButton.ToolTipText = "浏览当前单据详细内容";
            // 
            // QueryButton
            // 
            
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "查询(Ctrl+F)";
            // 
            // Ft_OutCustomsDeclarationList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "CustomsDeclarationMainID";
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Ft_OutCustomsDeclarationList";
            this.Name = "Ft_OutCustomsDeclarationList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Ft_OutCustomsDeclaration_ConditionQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ft_OutCustomsDeclarationList_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }


				#region 新增操作方法
        private void AddRowOperation()
        {
            // Runs first so BrowseRowQueryCondition is up to date when it is passed to the edit
            // form.
            UpdateBrowseRowQueryCondition();
            Ft_OutCustomsDeclarationEdit formEdit = new Ft_OutCustomsDeclarationEdit();
           

            formEdit.QueryCondition = BrowseRowQueryCondition;
            formEdit.QueryData = QueryReturnTable;
            formEdit.OperationState = DataEditOperationType.Builder;
            if (MdiParent != null)
            {
                formEdit.MdiParent = this.MdiParent;
                formEdit.Show();
            }
            else
            {
                formEdit.ShowDialog();
            }
        }
		#endregion


		#region 浏览操作方法
        private void BrowseRowOperation(int OperationState,bool Copy)
        {			
            // Returns when the grid holds only fixed rows or the cursor sits on the last fixed
            // row; with one fixed row, Count 1 means no data and Row 0 means the header is
            // selected.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1) return;
            // Also returns when the key column cell is null or reads "0", so no edit form opens
            // without a declaration ID.
            if (gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode] == null
                || gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0") return;
                UpdateBrowseRowQueryCondition();			
                Ft_OutCustomsDeclarationEdit formEdit = new Ft_OutCustomsDeclarationEdit();
                // Copy true with Builder state starts a new declaration from this row's content,
                // while Modify with Copy false opens the row itself.
                formEdit.Copy=Copy;
                formEdit.QueryCondition = BrowseRowQueryCondition;
                formEdit.OperationState = OperationState;
                formEdit.QueryData = QueryReturnTable;
            if (MdiParent != null)
            {
                formEdit.MdiParent = this.MdiParent;
                formEdit.Show();
            }
            else
            {
                formEdit.ShowDialog();
            }
        }
		#endregion


		#region 查询操作方法
        private void QueryButtonOperation(bool bShowDialog)
        {				
        

            // True for the Query button and Ctrl+F, which ask for a new condition; false for
            // Refresh, which reruns the stored one.
            if (bShowDialog)
            {
                Ft_OutCustomsDeclarationQc formQuery = new Ft_OutCustomsDeclarationQc();
                formQuery.ShowDialog();
                // A null condition from the dialog leaves the stored condition, the title and the
                // grid unchanged.
                if (formQuery.QueryCondition != null)
                {
                    QueryCondition = formQuery.QueryCondition;//获取记录行的查询关建字
                    CommonProcess cp = new CommonProcess();
                    cp.BrowseRowData(TitleBar, "QueryCondition", formQuery.TitleCondition);
                    if (QueryCondition != null)
                    {
                        this.QueryOperation();
                    }
                }
            }
            else
            {			
                // Refresh does nothing until a query has supplied a condition.
                if (QueryCondition != null)
                {
                    this.QueryOperation();
                }
            }
        }
		#endregion

        //表格被双击，触发浏览记录
        private void gridBaseSetQuery_DoubleClick(object sender, EventArgs e)
        {
            this.BrowseRowOperation(DataEditOperationType.Modify, false);
        }


		#region 工具菜单按钮循环响应
		private void BaseSettoolBar_ButtonClick(object sender,System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separator buttons carry no Tag, so clicks on them end here.
			if(e.Button.Tag == null) return;
			// The permission check comes before the switch, so a denied Add or Copy does nothing.
			if(!SecurityOperation(sender,e.Button.Tag.ToString()))	return;
			switch (e.Button.Tag.ToString())
			{
                case "CopyButton"://复制
                    this.BrowseRowOperation(DataEditOperationType.Builder,true);
                    break;
				case "AddButton"://新增
                    this.AddRowOperation();
					break;
				case "BrowseButton"://浏览
                    this.BrowseRowOperation(DataEditOperationType.Modify,false);
					break;
				case "RefreshButton"://刷新
                    this.QueryButtonOperation(false);
					break;
				case "SysHelpButton":
					// Help is not handled here; an F1 keystroke is sent instead.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					this.Close();
					break;
				case "QueryButton":
					this.QueryButtonOperation(true);
					break;
			}
		}
		#endregion




		#region　快捷键请求功能
        private void Ft_OutCustomsDeclarationList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			switch(e.KeyCode)
			{				
				case Keys.F5:
                    // Shortcuts respect the toolbar button's Enabled state and repeat the same
                    // permission check that the toolbar applies.
                    if (AddButton.Enabled)
					{
                        if (!SecurityOperation(sender, AddButton.Tag.ToString())) return;
                        this.AddRowOperation();
					}
					break;
                // Ctrl+F skips SecurityOperation, which would return true for QueryButton anyway.
                case Keys.F:
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
                        if (QueryButton.Enabled) this.QueryButtonOperation(true);
					}
					break;  
                case Keys.C:
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        if (CopyButton.Enabled)
                        {
                            if (!SecurityOperation(sender, CopyButton.Tag.ToString())) return;
                            this.BrowseRowOperation(DataEditOperationType.Builder,true);
                        }
                    }
                    break;
			}
			
		}
		#endregion


		#region 安全控卡
		private bool SecurityOperation(object sender,string KeyString)
		{
			// An empty key needs no permission.
			if (KeyString=="") return true;

            string SecurityStr = "Ft_OutCustomsDeclarationEdit_Edit";

			 
							
			// Only CopyButton and AddButton are checked, both against the single edit permission
			// string; every other key is allowed.
			switch (KeyString)
			{
                case "CopyButton":
                    return (CommonFunction.Security(SecurityStr));
				case "AddButton":
                    return (CommonFunction.Security(SecurityStr));
				default:
					return true;
			}
		}
		#endregion
	}
}
