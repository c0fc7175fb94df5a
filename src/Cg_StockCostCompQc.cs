/*
 * Dialog that builds the query condition for the cost comparison list. On OK it stores the trimmed
 * value of the StatQuomodo radio group in sStatQuomodo, then closes only if
 * CreateQueryConditionString succeeds. The list form reads both values after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// Cg_StockCostCompQc 的摘要说明。
	/// </summary>
	public class Cg_StockCostCompQc : FrmQueryConditionInput
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stays empty until OK is clicked, and is overwritten on every click, even when building
		/// the condition fails and the dialog stays open.
		/// </summary>
		public string sStatQuomodo = "";

		#region 构造方法
		public Cg_StockCostCompQc()
		{
			InitializeComponent();
		}
		#endregion

		#region 清理资源
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法，不能使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// DefaultButton
			// 
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			// 
			// OkButton
			// 
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// Cg_StockCostCompQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Cg_StockCostCompQc";
			this.Name = "Cg_StockCostCompQc";
			this.StateExplain = false;
			this.Text = "采购成本对比分析查询条件";
			this.Load += new System.EventHandler(this.Cg_StockCostCompQc_Load);
			this.RadioButtonCheckedChanged += new System.EventHandler(this.MyRadioButton_CheckedChanged);

		}
		#endregion

		#region 事件
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{	
			// Calls the inherited InputControlResume and leaves sStatQuomodo unchanged.
			InputControlResume();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			sStatQuomodo = ((GroupRadioButton)FindControl("StatQuomodo")).value.Trim ();
			if (CreateQueryConditionString())
				this.Close();
		}

		private void Cg_StockCostCompQc_Load(object sender, System.EventArgs e)
		{
		
		}

		private void MyRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{

		}


		#endregion

	}
}
