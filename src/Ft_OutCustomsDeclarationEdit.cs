using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using static ZENLEREX.Win.UserControl.GridInput;

namespace ZENLEREX.Client.Ft
{
	/// <summary>
	/// 出口报关单资料维护(弹出窗口)
	/// </summary>
    public class Ft_OutCustomsDeclarationEdit : ZENLEREX.Win.Frm.FrmBill
    {
        private System.Windows.Forms.ToolBarButton UpdateButton;
        private System.Windows.Forms.ContextMenu QuoteMenu;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton EndRowButton;
        private System.Windows.Forms.ToolBarButton DownRowButton;
        private System.Windows.Forms.ToolBarButton TopRowButton;
        private System.Windows.Forms.ToolBarButton HeadRowButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton AbandonCheckButton;
        private System.Windows.Forms.ToolBarButton CheckButton;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton QuoteButton;
        private System.Windows.Forms.ToolBarButton toolBarButton3;
        private System.Windows.Forms.ToolBarButton QuitButton;
        private System.Windows.Forms.ToolBarButton toolBarButton6;
        private System.Windows.Forms.ToolBarButton FinishButton;
        private System.Windows.Forms.ToolBarButton UnFinishButton;

        private System.ComponentModel.IContainer components = null;

        private int iQueryState = 0;	// 0.从【查询】进入 1.从其他作业进入

        /// <summary>
        /// 出口报关单资料维护弹出窗口
        /// </summary>
        public Ft_OutCustomsDeclarationEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 释放
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_OutCustomsDeclarationEdit));
            this.UpdateButton = new System.Windows.Forms.ToolBarButton();
            this.QuoteMenu = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.DelButton = new System.Windows.Forms.ToolBarButton();
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.EndRowButton = new System.Windows.Forms.ToolBarButton();
            this.DownRowButton = new System.Windows.Forms.ToolBarButton();
            this.TopRowButton = new System.Windows.Forms.ToolBarButton();
            this.HeadRowButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.AbandonCheckButton = new System.Windows.Forms.ToolBarButton();
            this.CheckButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.QuoteButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.QuitButton = new System.Windows.Forms.ToolBarButton();
            this.FinishButton = new System.Windows.Forms.ToolBarButton();
            this.UnFinishButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.AddButton,
            this.UpdateButton,
            this.DelButton,
            this.SaveButton,
            this.QuitButton,
            this.toolBarButton3,
            this.QuoteButton,
            this.toolBarButton4,
            this.CheckButton,
            this.AbandonCheckButton,
            this.toolBarButton1,
            this.FinishButton,
            this.UnFinishButton,
            this.toolBarButton6,
            this.HeadRowButton,
            this.TopRowButton,
            this.DownRowButton,
            this.EndRowButton,
            this.toolBarButton2,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(678, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            // 
            // UpdateButton
            // 
            this.UpdateButton.ImageIndex = 1;
            this.UpdateButton.Tag = "UpdateButton";
            this.UpdateButton.Text = "修改";
            this.UpdateButton.ToolTipText = "修改当前单据(F3)";
            // 
            // QuoteMenu
            // 
            this.QuoteMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "海关批文";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "出口关封";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 0;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            // 
            // DelButton
            // 
            this.DelButton.ImageIndex = 3;
            this.DelButton.Tag = "DelButton";
            this.DelButton.Text = "删除";
            // 
            // SaveButton
            // 
            this.SaveButton.ImageIndex = 2;
            this.SaveButton.Tag = "SaveButton";
            this.SaveButton.Text = "保存";
            this.SaveButton.ToolTipText = "保存单据(F6)";
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 13;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 12;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Pushed = true;
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // EndRowButton
            // 
            this.EndRowButton.ImageIndex = 11;
            this.EndRowButton.Tag = "EndRowButton";
            this.EndRowButton.Text = "末张";
            this.EndRowButton.ToolTipText = "定位末张单据(Ctrl+End)";
            // 
            // DownRowButton
            // 
            this.DownRowButton.ImageIndex = 10;
            this.DownRowButton.Tag = "DownRowButton";
            this.DownRowButton.Text = "下张";
            this.DownRowButton.ToolTipText = "定位下张单据(Ctrl+PageDown)";
            // 
            // TopRowButton
            // 
            this.TopRowButton.ImageIndex = 9;
            this.TopRowButton.Tag = "TopRowButton";
            this.TopRowButton.Text = "上张";
            this.TopRowButton.ToolTipText = "定位上张单据(Ctrl+PageUp)";
            // 
            // HeadRowButton
            // 
            this.HeadRowButton.ImageIndex = 8;
            this.HeadRowButton.Tag = "HeadRowButton";
            this.HeadRowButton.Text = "首张";
            this.HeadRowButton.ToolTipText = "定位首张单据(Ctrl+Home)";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Pushed = true;
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // AbandonCheckButton
            // 
            this.AbandonCheckButton.ImageIndex = 6;
            this.AbandonCheckButton.Tag = "AbandonCheckButton";
            this.AbandonCheckButton.Text = "弃审";
            // 
            // CheckButton
            // 
            this.CheckButton.ImageIndex = 5;
            this.CheckButton.Tag = "CheckButton";
            this.CheckButton.Text = "审核";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // QuoteButton
            // 
            this.QuoteButton.DropDownMenu = this.QuoteMenu;
            this.QuoteButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.QuoteButton.ImageIndex = 16;
            this.QuoteButton.Tag = "QuoteButton";
            this.QuoteButton.Text = "引用";
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // QuitButton
            // 
            this.QuitButton.ImageIndex = 4;
            this.QuitButton.Tag = "QuitButton";
            this.QuitButton.Text = "放弃";
            // 
            // FinishButton
            // 
            this.FinishButton.ImageIndex = 7;
            this.FinishButton.Tag = "FinishButton";
            this.FinishButton.Text = "完成";
            // 
            // UnFinishButton
            // 
            this.UnFinishButton.ImageIndex = 16;
            this.UnFinishButton.Tag = "UnFinishButton";
            this.UnFinishButton.Text = "弃完";
            // 
            // toolBarButton6
            // 
            this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Ft_OutCustomsDeclarationEdit
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "CustomsDeclarationCode";
            this.BillIdNumberCode = "6231";
            this.BillIDObjectCode = "CustomsDeclarationMainID";
            this.CheckObjectCode = "Checker";
            this.ClientSize = new System.Drawing.Size(680, 403);
            this.GetKyYearPeriodDateObjectCode = "BillDate";
            this.InputTextStylesCode = "Ft_OutCustomsDeclarationEdit";
            this.Name = "Ft_OutCustomsDeclarationEdit";
            this.QueryConditionObjectCode = "CustomsDeclarationMainID";
            this.ServerAbandonCheckOperationObjectCode = "Ft_OutCustomsDeclaration_AbandonCheck";
            this.ServerCheckOperationObjectCode = "Ft_OutCustomsDeclaration_Check";
            this.ServerDelOperationObjectCode = "Ft_OutCustomsDeclaration_Delete";
            this.ServerInsertOperationObjectCode = "Ft_OutCustomsDeclaration_Insert";
            this.ServerQueryOperationObjectCode = "Ft_OutCustomsDeclaration_QueryOne";
            this.ServerUpdateOperationObjectCode = "Ft_OutCustomsDeclaration_Update";
            this.Text = "FrmBill---新增";
            this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Ft_OutCustomsDeclarationEdit_InputGridCellEditChange);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ft_OutCustomsDeclarationEdit_KeyDown);
            this.InputTextTextChangedLeave += new System.EventHandler(this.Ft_OutCustomsDeclarationEdit_InputTextTextChangedLeave);
            this.OperationStateChange += new System.EventHandler(this.Ft_OutCustomsDeclarationEdit_OperationStateChange);
            this.Load += new System.EventHandler(this.Ft_OutCustomsDeclarationEdit_Load);
            this.InputGridAfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.Ft_OutCustomsDeclarationEdit_InputGridAfterRowColChange);

        }
        #endregion

        #region   WINDOW   FORM   CONFIGUE   Operation   

        /// <summary>
        /// 资料进入窗口状态
        /// </summary>
        public int QueryState
        {
            get { return iQueryState; }
            set { iQueryState = value; }
        }

        /// <summary>
        /// 工具栏按钮处理
        /// </summary>
        private void ToolState()
        {
            switch (OperationState)
            {
                case DataEditOperationType.Builder:
                    {
                        AddButton.Enabled = false; // 新增按钮不可用
                        UpdateButton.Enabled = false;  //修改按钮不可用
                        DelButton.Enabled = false;    // 删除按钮不可用
                        SaveButton.Enabled = true;   // 保存按钮可用
                        QuitButton.Enabled = true;    //放弃按钮可用

                        HeadRowButton.Enabled = false;  // 首行按钮不可用
                        TopRowButton.Enabled = false;   // 上行按钮不可用
                        DownRowButton.Enabled = false;  // 下行按钮不可用
                        EndRowButton.Enabled = false;   // 末行按钮不可用

                        CheckButton.Enabled = false;      // 审核按钮不可用
                        AbandonCheckButton.Enabled = false;  // 弃审按钮不可用
                        QuoteButton.Enabled = true;
                        FinishButton.Enabled = false;
                        UnFinishButton.Enabled = false;
                        break;
                    }
                case 1:
                    {
                        AddButton.Enabled = false; // 新增按钮不可用
                        UpdateButton.Enabled = false;  //修改按钮不可用
                        DelButton.Enabled = false;    // 删除按钮不可用
                        SaveButton.Enabled = true;   // 保存按钮可用
                        QuitButton.Enabled = true;    //放弃按钮可用

                        HeadRowButton.Enabled = false;  // 首行按钮不可用
                        TopRowButton.Enabled = false;   // 上行按钮不可用
                        DownRowButton.Enabled = false;  // 下行按钮不可用
                        EndRowButton.Enabled = false;   // 末行按钮不可用

                        CheckButton.Enabled = false;      // 审核按钮不可用
                        AbandonCheckButton.Enabled = false;  // 弃审按钮不可用
                        QuoteButton.Enabled = true;
                        FinishButton.Enabled = false;
                        UnFinishButton.Enabled = false;
                        break;
                    }
                case DataEditOperationType.Modify:
                    {
                        if (QueryState == 0)
                        {
                            AddButton.Enabled = true; // 新增按钮可用
                            UpdateButton.Enabled = true;  //修改按钮可用
                            DelButton.Enabled = true;    // 删除按钮可用
                            SaveButton.Enabled = false;   // 保存按钮不可用
                            QuitButton.Enabled = false;    //放弃按钮不可用

                            HeadRowButton.Enabled = true;  // 首行按钮可用
                            TopRowButton.Enabled = true;   // 上行按钮可用
                            DownRowButton.Enabled = true;  // 下行按钮可用
                            EndRowButton.Enabled = true;   // 末行按钮可用

                            CheckButton.Enabled = true;      // 审核按钮可用
                            AbandonCheckButton.Enabled = true;  // 弃审按钮可用
                            QuoteButton.Enabled = false;
                        }
                        else
                        {
                            AddButton.Visible = false;
                            UpdateButton.Visible = false;
                            DelButton.Visible = false;
                            SaveButton.Visible = false;
                            QuitButton.Visible = false;

                            HeadRowButton.Visible = false;
                            TopRowButton.Visible = false;
                            DownRowButton.Visible = false;
                            EndRowButton.Visible = false;

                            CheckButton.Visible = false;
                            AbandonCheckButton.Visible = false;
                            QuoteButton.Visible = false;

                            toolBarButton1.Visible = false;
                            toolBarButton2.Visible = false;
                            toolBarButton3.Visible = false;
                            toolBarButton4.Visible = false;
                            FinishButton.Visible = false;
                            UnFinishButton.Visible = false;
                            toolBarButton6.Visible = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 浏览资料状态下工具栏按钮的处理
        /// </summary>
        private void ToolStateData()
        {
            if (FindControl(this.CheckObjectCode).Text.Trim() != "" && FindControl(this.CheckObjectCode).Text.Trim() != "null")
            {
                CheckButton.Enabled = false;
                AbandonCheckButton.Enabled = true;
                
                FinishButton.Enabled = true;
                UnFinishButton.Enabled = false;
            }
            else
            {
                CheckButton.Enabled = true;
                AbandonCheckButton.Enabled = false;

                FinishButton.Enabled = false;
                UnFinishButton.Enabled = false;
            }

            if (FindControl(this.CheckObjectCode).Text.Trim() != ""
                && FindControl(this.CheckObjectCode).Text.Trim() != "null"
                && FindControl("Finisher").Text.Trim() != ""
                && FindControl("Finisher").Text.Trim() != "null")
            {
                AbandonCheckButton.Enabled = false;
                CheckButton.Enabled = false;

                FinishButton.Enabled = false;
                UnFinishButton.Enabled = true;
            }
        }

        /// <summary>
        /// 查询资料函数
        /// </summary>
        private void BrowseOperation()
        {
            DataSet myDataSet = null;
            if (this.QueryOperation(ServerQueryOperationObjectCode, out myDataSet))
            {
                this.BillBrowseData(myDataSet, false);
                if (Copy != true)
                {
                    ToolStateData();
                }
            }
            else
            {
                if (OperationState == DataEditOperationType.Modify)
                    this.BillInputControlResume();
                if (myDataSet != null)
                    MessageWindow.Show(myDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 保存资料函数
        /// </summary>
        private void SaveButtonOperation()
        {
            if (!this.BillDataValidity()) return;
            DataSet myDataSet = null;
            DataSet myDataSetBE = this.GetBillData;
            switch (OperationState)
            {
                case DataEditOperationType.Builder:
                    {
                        if (this.SaveOperation(this.ServerInsertOperationObjectCode, myDataSetBE, out myDataSet))
                        {
                            this.OperationState = DataEditOperationType.Modify;
                        }
                        else
                        {
                            MessageWindow.Show(myDataSet.Tables[0].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;
                    }
                case 1:
                    {
                        if (this.SaveOperation(this.ServerUpdateOperationObjectCode, myDataSetBE, out myDataSet))
                        {
                            this.OperationState = DataEditOperationType.Modify;
                        }
                        else
                        {
                            MessageWindow.Show(myDataSet.Tables[0].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 删除资料函数
        /// </summary>
        private void DelButtonOperation()
        {
            DataSet myDataSet = null;
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
            {
                MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (this.FindControl(this.CheckObjectCode).Text.Trim() != "" && this.FindControl(this.CheckObjectCode).Text.Trim() != "null")
                {
                    MessageWindow.Show("当前单据已审核,不能删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    if (this.QueryCondition == null) return;
                    if (MessageWindow.Show("是否删除当前单据？", StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                    if (this.DeleteOperation(this.ServerDelOperationObjectCode, out myDataSet))
                    {
                        base.BillInputControlResume();
                        if (QueryCondition != null)
                        {
                            BrowseOperation();
                        }
                    }
                    else
                    {
                        MessageWindow.Show(myDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        private void UpdateButtonOperation()
        {
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
            {
                MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (this.FindControl(this.CheckObjectCode).Text.Trim() != "" && this.FindControl(this.CheckObjectCode).Text.Trim() != "null")
                {
                    MessageWindow.Show("当前单据已审核,不能修改！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    this.OperationState = 1;
                }
            }
        }

        /// <summary>
        /// 菜单引用
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            if (!SecurityOperation(sender, "menuItem2")) return;
            Ft_OutCustomsCarryInfoDsc frm = new Ft_OutCustomsCarryInfoDsc();
            frm.GridName = "Grid";
            frm.ShowDialog();
            if (frm.SelectData != null)
            {
                ZENLEREX.Win.UserControl.GridInput myGrid;
                myGrid = (ZENLEREX.Win.UserControl.GridInput)this.FindControl(this.GridInputName);
                myGrid.ReferenceDataOperation = true;
                myGrid.GridDataSource = frm.SelectData.Tables[0];
                frm.SelectData.Tables[0].TableName = this.MainTableName;
                myGrid.ReferenceDataOperation = false;
                this.BillBrowseData(frm.SelectData, true);
                this.FindControl("BillType").Text = "3";
            }
        }
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            if (!SecurityOperation(sender, "menuItem1")) return;
            Ft_OutCustomsDeclarationDsc frm = new Ft_OutCustomsDeclarationDsc();
            frm.GridName = "Grid";
            frm.ShowDialog();
            if (frm.SelectData != null)
            {
                ZENLEREX.Win.UserControl.GridInput myGrid;
                myGrid = (ZENLEREX.Win.UserControl.GridInput)this.FindControl(this.GridInputName);
                myGrid.ReferenceDataOperation = true;
                myGrid.GridDataSource = frm.SelectData.Tables[0];
                frm.SelectData.Tables[0].TableName = this.MainTableName;
                myGrid.ReferenceDataOperation = false;
                this.BillBrowseData(frm.SelectData, true);
                this.FindControl("BillType").Text = "2";
            }
        }

        /// <summary>
        /// 放弃
        /// </summary>
        private void QuitButtonOperation()
        {
            this.OperationState = DataEditOperationType.Modify;
            this.BillInputControlResume();
            if (QueryCondition != null)
            {
                BrowseOperation();
            }
        }

        /// <summary>
        /// 审核
        /// </summary>
        private void CheckButtonOperation()
        {
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
            {
                MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                DataTable myCheckData = QueryCondition.Copy();
                DataRow myDataRow = myCheckData.NewRow();
                myDataRow["Name"] = this.CheckObjectCode;
                myDataRow["Value"] = StaticVariable.OperationUserCode;
                myCheckData.Rows.Add(myDataRow);
                myDataRow = myCheckData.NewRow();
                myDataRow["Name"] = "CheckDate";
                myDataRow["Value"] = StaticVariable.NewDateTime.ToString();

                myCheckData.Rows.Add(myDataRow);
                DataSet myDataSet = null;
                if (CheckOperation(this.ServerCheckOperationObjectCode, myCheckData, out myDataSet))
                {
                    this.FindControl(this.CheckObjectCode).Text = StaticVariable.OperationUserCode;
                    this.FindControl("CheckerName").Text = StaticVariable.OperationUserName.ToString();
                    this.FindControl("CheckDate").Text = StaticVariable.NewDateTime.ToString();
                    ToolStateData();
                }
                else
                {
                    MessageWindow.Show(myDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// 弃审
        /// </summary>
        private void AbandonCheckButtonOperation()
        {
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
            {
                MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                DataTable myAbandonCheckData = QueryCondition.Copy();
                DataSet myDataSet = null;
                if (CheckOperation(this.ServerAbandonCheckOperationObjectCode, myAbandonCheckData, out myDataSet))
                {
                    this.FindControl(this.CheckObjectCode).Text = "";
                    this.FindControl("CheckerName").Text = "";
                    this.FindControl("CheckDate").Text = "";
                    ToolStateData();
                }
                else
                {
                    MessageWindow.Show(myDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (myDataSet != null) myDataSet.Dispose();

            }
        }

        /// <summary>
        /// 完成
        /// </summary>
        private void FinishButtonOperation()
        {
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
            {
                MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                Ft_OutCustomsDeclarationFinish frm = new Ft_OutCustomsDeclarationFinish();
                frm.sCustomsDeclarationMainID = this.FindControl("CustomsDeclarationMainID").Text.ToString().Trim();
                frm.sBillType = this.FindControl("BillType").Text.ToString().Trim();
                frm.ShowDialog();
                if (frm.sFinisher != null)
                {
                    this.FindControl("Finisher").Text = frm.sFinisher;
                    this.FindControl("FinisherName").Text = frm.sFinisherName;
                    this.FindControl("FinishDate").Text = frm.sFinishDate;
                }
                ToolStateData();
                BrowseOperation();
            }
        }

        /// <summary>
        /// 弃完
        /// </summary>
        private void UnFinishButtonOperation()
        {
            if (this.FindControl(this.QueryConditionObjectCode).Text.Trim() == "")
            {
                MessageWindow.Show("当前无可操作的单据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                DataSet myDataSet = (new ZENLEREX.Win.Common.AccessDataSet()).CreatInDataSet("Ft_OutCustomsDeclaration_UnFinish");
                DataTable myQueryCondition = new DataTable("QueryCondition");
                myQueryCondition.Columns.Add("Name");
                myQueryCondition.Columns.Add("Value");

                DataRow myNewRow = myQueryCondition.NewRow();
                myNewRow["Name"] = "CustomsDeclarationMainID";
                myNewRow["Value"] = this.FindControl("CustomsDeclarationMainID").Text.ToString().Trim();
                myQueryCondition.Rows.Add(myNewRow);
                myNewRow = myQueryCondition.NewRow();
                myNewRow["Name"] = "BillType";
                myNewRow["Value"] = this.FindControl("BillType").Text.ToString().Trim();
                myQueryCondition.Rows.Add(myNewRow);

                myDataSet.Tables.Add(myQueryCondition);

                DataSet myResultDataSet;
                if (StaticVariable.sZENLEREXWebService.Execute(myDataSet, out myResultDataSet))
                {
                    this.FindControl("Finisher").Text = "";
                    this.FindControl("FinisherName").Text = "";
                    this.FindControl("FinishDate").Text = "";
                }
                else
                {
                    MessageWindow.Show(myResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                ToolStateData();
            }
        }

        /// <summary>
        /// 首行
        /// </summary>
        private void HeadRowButtonOperation()
        {
            if (this.HeadPage()) BrowseOperation();

        }

        /// <summary>
        /// 末行
        /// </summary>
        private void EndRowButtonOperation()
        {
            if (this.EndPage()) BrowseOperation();
        }

        /// <summary>
        /// 上行
        /// </summary>
        private void TopRowButtonOperation()
        {
            if (this.TopPage()) BrowseOperation();
            else if (this.HeadPage()) BrowseOperation();
        }

        /// <summary>
        /// 下行
        /// </summary>
        private void DownRowButtonOperation()
        {
            if (this.DownPage()) BrowseOperation();
            else if (this.EndPage()) BrowseOperation();
        }

        /// <summary>
        /// 选择特定单位后生成单据编号
        /// </summary>

        private void GetBillIdCodeOperation()
        {
            ZENLEREX.Win.UserControl.InputComboBox myInput;
            myInput = (ZENLEREX.Win.UserControl.InputComboBox)this.FindControl("CompanyID");
            if (myInput.SelectedValue == null) return;
            string BillIDTemp;
            string BillCodeTemp;
            if (this.GetBillIdCode(myInput.SelectedValue.ToString(), this.BillIdNumberCode, "", "", false, out BillIDTemp, out BillCodeTemp))
            {
                this.FindControl(this.BillCodeObjectCode).Text = BillCodeTemp;
                this.FindControl(this.BillIDObjectCode).Text = BillIDTemp;
            }
        }

        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Tag == null) return;
            if (!SecurityOperation(sender, e.Button.Tag.ToString())) return;

            switch (e.Button.Tag.ToString())
            {
                case "AddButton":	// 新增按钮
                    this.OperationState = DataEditOperationType.Builder;
                    break;

                case "UpdateButton":	// 修改
                    UpdateButtonOperation();
                    break;
                case "QuitButton":  //撤销
                    QuitButtonOperation();
                    break;
                case "SaveButton":  // 保存按钮
                    SaveButtonOperation();
                    break;
                case "DelButton":	// 删除按钮
                    DelButtonOperation();
                    break;

                case "QuoteButton":  //引用
                    menuItem1_Click(sender, e);
                    break;
                case "CheckButton":	// 审核按钮
                    CheckButtonOperation();
                    break;
                case "AbandonCheckButton":	// 弃审按钮
                    AbandonCheckButtonOperation();
                    break;
                case "FinishButton":
                    FinishButtonOperation();
                    break;
                case "UnFinishButton":
                    UnFinishButtonOperation();
                    break;
                case "HeadRowButton":	// 首行按钮
                    HeadRowButtonOperation();
                    break;
                case "EndRowButton":	// 末行按钮
                    EndRowButtonOperation();
                    break;
                case "TopRowButton":	// 上行按钮
                    TopRowButtonOperation();
                    break;
                case "DownRowButton":	// 下行按钮
                    DownRowButtonOperation();
                    break;
                case "SysHelpButton":	//帮助
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton":	//退出
                    this.Close();
                    break;
            }
        }

        private void Ft_OutCustomsDeclarationEdit_Load(object sender, System.EventArgs e)
        {
            ToolState();
            if (OperationState == DataEditOperationType.Modify || Copy == true)
            {
                BrowseOperation();
                Copy = false;
            }
        }

        private void Ft_OutCustomsDeclarationEdit_InputGridCellEditChange(object sender, RowChangeEventArgs e)
        {
            ZENLEREX.Win.UserControl.GridInput myInput = (ZENLEREX.Win.UserControl.GridInput)sender;
            if (e.ColumnName != "")
            {
                ChangeGridRowCol(myInput, e.Row, e.ColumnName);
            }
        }

        private void Ft_OutCustomsDeclarationEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    if (AddButton.Enabled)
                    {
                        if (!SecurityOperation(sender, AddButton.Tag.ToString())) return;
                        this.OperationState = DataEditOperationType.Builder;
                    }
                    break;

                case Keys.F3:
                    if (UpdateButton.Enabled)
                    {
                        if (!SecurityOperation(sender, UpdateButton.Tag.ToString())) return;
                        UpdateButtonOperation();
                    }
                    break;

                case Keys.F6:	// 保存
                    if (SaveButton.Enabled)
                        SaveButtonOperation();
                    break;

                case Keys.PageDown:	// Ctrl+PageDown-下行
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        if (DownRowButton.Enabled) DownRowButtonOperation();
                    }
                    break;
                case Keys.PageUp:	// Ctrl+PageUp-上行
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        if (TopRowButton.Enabled) TopRowButtonOperation();
                    }
                    break;
                case Keys.Home:		// Ctrl+Home-首行
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        if (HeadRowButton.Enabled) HeadRowButtonOperation();
                    }
                    break;
                case Keys.End:		// Ctrl+End-末行
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        if (EndRowButton.Enabled) EndRowButtonOperation();
                    }
                    break;
                case Keys.F1:		// Help
                    break;
            }
        }

        /// <summary>
        /// 功能菜单权限设置
        /// </summary>
        private bool SecurityOperation(object sender, String KeyString)
        {
            if (KeyString.Trim() == "") return true;

            String EditSecurity = "Ft_OutCustomsDeclarationEdit_Edit";
            String CheckSecurity = "Ft_OutCustomsDeclarationEdit_Check";
            String CloseSecurity = "Ft_OutCustomsDeclarationEdit_Close";
            String CompleteSecurity = "Ft_OutCustomsDeclarationEdit_Return";
            switch (KeyString)
            {
                case "AddButton":// 新增按钮
                case "UpdateButton":	// 修改
                case "DelButton":	// 删除按钮
                    return CommonFunction.Security(EditSecurity);
                case "CheckButton":	// 审核按钮
                case "AbandonCheckButton":	// 弃审按钮
                    return CommonFunction.Security(CheckSecurity);
                case "CloseButton":	// 关封按钮
                case "OpenButton":	// 开封按钮
                    return CommonFunction.Security(CloseSecurity);
                case "FinishButton":	// 完成按钮
                case "UnFinishButton":	// 弃完按钮
                    return CommonFunction.Security(CompleteSecurity);
            }

            return true;
        }

        /// <summary>
        /// 工具栏状态改变事件
        /// </summary>
        private void Ft_OutCustomsDeclarationEdit_OperationStateChange(object sender, System.EventArgs e)
        {
            this.ToolState();
            if (OperationState == DataEditOperationType.Builder)
            {
                this.GetBillIdCodeOperation();
            }

            if (OperationState == DataEditOperationType.Modify)
            {
                ToolStateData();
            }
        }

        private void Ft_OutCustomsDeclarationEdit_InputGridAfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {

        }

        private void Ft_OutCustomsDeclarationEdit_InputTextTextChangedLeave(object sender, System.EventArgs e)
        {

        }

        private void ChangeGridRowCol(ZENLEREX.Win.UserControl.GridInput _GridInput, int iRow, string sColName)
        {
            //金额=单价*数量
            if (sColName == "TaxUnitPrice")
            {
                decimal decQuantity = 0;
                if (_GridInput[iRow, "Quantity"] != null)
                {
                    decQuantity = decimal.Parse(_GridInput[iRow, "Quantity"].ToString());
                }

                decimal decTaxUnitPrice = 0;
                if (_GridInput[iRow, "TaxUnitPrice"] != null)
                {
                    decTaxUnitPrice = decimal.Parse(_GridInput[iRow, "TaxUnitPrice"].ToString());
                }

                decimal decWholeMoney = 0;
                if (_GridInput[iRow, "WholeMoney"] != null)
                {
                    decWholeMoney = decimal.Parse(_GridInput[iRow, "WholeMoney"].ToString());
                }

                decimal decWholeMoneyCap = 0;
                if (_GridInput[iRow, "WholeMoneyCap"] != null)
                {
                    decWholeMoneyCap = decimal.Parse(_GridInput[iRow, "WholeMoneyCap"].ToString());
                }

                decimal decAccRate = 0;
                if (_GridInput[iRow, "AccRate"] != null)
                {
                    decAccRate = decimal.Parse(_GridInput[iRow, "AccRate"].ToString());
                }

                decWholeMoney = CommonFunction.MoneyDeci(decTaxUnitPrice * decQuantity);
                _GridInput[iRow, "WholeMoney"] = (decWholeMoney != 0 ? decWholeMoney : (object)null);
                decWholeMoneyCap = CommonFunction.MoneyDeci(decWholeMoney * decAccRate);
                _GridInput[iRow, "WholeMoneyCap"] = (decWholeMoneyCap != 0 ? decWholeMoneyCap : (object)null);
                _GridInput.SumOperation();
            }

            //金额=单价*数量
            if (sColName == "Quantity")
            {
                decimal decQuantity = 0;
                if (_GridInput[iRow, "Quantity"] != null)
                {
                    decQuantity = decimal.Parse(_GridInput[iRow, "Quantity"].ToString());
                }

                decimal decTaxUnitPrice = 0;
                if (_GridInput[iRow, "TaxUnitPrice"] != null)
                {
                    decTaxUnitPrice = decimal.Parse(_GridInput[iRow, "TaxUnitPrice"].ToString());
                }

                decimal decWholeMoney = 0;
                if (_GridInput[iRow, "WholeMoney"] != null)
                {
                    decWholeMoney = decimal.Parse(_GridInput[iRow, "WholeMoney"].ToString());
                }

                decimal decWholeMoneyCap = 0;
                if (_GridInput[iRow, "WholeMoneyCap"] != null)
                {
                    decWholeMoneyCap = decimal.Parse(_GridInput[iRow, "WholeMoneyCap"].ToString());
                }

                decimal decAccRate = 0;
                if (_GridInput[iRow, "AccRate"] != null)
                {
                    decAccRate = decimal.Parse(_GridInput[iRow, "AccRate"].ToString());
                }

                decWholeMoney = CommonFunction.MoneyDeci(decTaxUnitPrice * decQuantity);
                _GridInput[iRow, "WholeMoney"] = (decWholeMoney != 0 ? decWholeMoney : (object)null);
                decWholeMoneyCap = CommonFunction.MoneyDeci(decWholeMoney * decAccRate);
                _GridInput[iRow, "WholeMoneyCap"] = (decWholeMoneyCap != 0 ? decWholeMoneyCap : (object)null);
                _GridInput.SumOperation();
            }

            //入账金额=金额*入账汇率
            if (sColName == "ForeignCurrCode")
            {
                decimal decWholeMoney = 0;
                if (_GridInput[iRow, "WholeMoney"] != null)
                {
                    decWholeMoney = decimal.Parse(_GridInput[iRow, "WholeMoney"].ToString());
                }

                decimal decWholeMoneyCap = 0;
                if (_GridInput[iRow, "WholeMoneyCap"] != null)
                {
                    decWholeMoneyCap = decimal.Parse(_GridInput[iRow, "WholeMoneyCap"].ToString());
                }

                decimal decAccRate = 0;
                if (_GridInput[iRow, "AccRate"] != null)
                {
                    decAccRate = decimal.Parse(_GridInput[iRow, "AccRate"].ToString());
                }

                decWholeMoneyCap = CommonFunction.MoneyDeci(decWholeMoney * decAccRate);
                _GridInput[iRow, "WholeMoneyCap"] = (decWholeMoneyCap != 0 ? decWholeMoneyCap : (object)null);
                _GridInput.SumOperation();
            }
        }

        #endregion
    }
}
