/*
 * Dialog in which the user enters query conditions for the declaration list; OK closes it only
 * when the base class builds a condition, and Default restores the input controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Ft
{
	/// <summary>
	/// 出货报关单查询条件
	/// </summary>
	public class Ft_OutCustomsDeclarationQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		private System.ComponentModel.Container components = null;
        public Ft_OutCustomsDeclarationQc()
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
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Visible = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // DefaultButton
            // 
            this.DefaultButton.Visible = true;
            this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
            // 
            // Ft_OutCustomsDeclarationQc
            // 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.OkButton,
                                                                          this.DefaultButton});
			this.InputControlsStylesCode = "Ft_OutCustomsDeclarationQc";
            this.Name = "Ft_OutCustomsDeclarationQc";
            this.ResumeLayout(false);

		}

		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			 InputControlResume();
		}


		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// When the condition cannot be built, the dialog stays open so the input can be
			// corrected.
			if(CreateQueryConditionString()==true)
                this.Close();
		}
         

	}
}
