/*
 * Shows the purchase cost comparison grid and runs its queries from a toolbar whose buttons are
 * told apart by their Tag strings. The query path opens the condition dialog, copies its condition
 * into the inherited QueryCondition, puts the condition text on the title bar and sets the
 * supplier columns from the dialog's statistics choice before QueryOperation runs. Refresh reruns
 * QueryOperation with the stored condition, and ShowFormQuery decides which of the two paths runs
 * on load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;

using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// Cg_StockCostCompList 的摘要说明。
	/// </summary>
	public class Cg_StockCostCompList : FrmList
	{
		#region 设计器预解定义
		/// <summary>
		/// The two unnamed buttons are separators and get no Tag.
		/// </summary>
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton GraphButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private IContainer components = null;
		#endregion

        #region 构造函数
        public Cg_StockCostCompList()
		{
			InitializeComponent();
		}
		#endregion

        #region 清理资源
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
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
            ResourceManager resources = new ResourceManager(typeof(Cg_StockCostCompList));
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.GraphButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize) (this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                            this.QueryButton,
                                                                                            this.RefreshButton,
                                                                                            this.toolBarButton1,
                                                                                            this.GraphButton,
                                                                                            this.toolBarButton4,
                                                                                            this.SysHelpButton,
                                                                                            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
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
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "录入查询条件";
            // 
            // GraphButton
            // 
            this.GraphButton.ImageIndex = 12;
            this.GraphButton.Tag = "GraphButton";
            this.GraphButton.Text = "图形";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Cg_StockCostCompList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Cg_StockCostCompList";
            this.Name = "Cg_StockCostCompList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Cg_StockCostComp_Query";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Cg_StockCostCompList_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cg_StockCostCompList_KeyDown);
            ((System.ComponentModel.ISupportInitialize) (this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.gridQuery1)).EndInit();
        }
        #endregion

        #region 自定义方法
        /// <summary>
        /// With bShowDialog false the stored QueryCondition is reused, so a refresh before any
        /// successful query does nothing.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)  
		{
            if (bShowDialog)
			{
				using Cg_StockCostCompQc frmqc = new Cg_StockCostCompQc();
				// ShowDialog does not dispose the form when it closes, so its fields can still be
				// read after it returns; the using declaration disposes it when this block ends,
				// including on the early return.
				frmqc.ShowDialog();
				// A null condition means the dialog produced none, so the grid and the current
				// query are left as they were.
				if (frmqc.QueryCondition != null)
				{
					this.QueryCondition = frmqc.QueryCondition;
					CommonProcess ProObj=new CommonProcess ();
					ProObj.BrowseRowData(TitleBar ,"QueryCondition" ,frmqc.TitleCondition );
                    // Value "0" shows the supplier columns and "1" hides them; any other value,
                    // such as the initial empty string, keeps their visibility.
                    if (frmqc.sStatQuomodo == "0") 
                    {
                        gridQuery1.Cols["SupplierCode"].Visible = true;
                        gridQuery1.Cols["SupplierName"].Visible = true;
                    }
                    if (frmqc.sStatQuomodo == "1")
                    {
                        gridQuery1.Cols["SupplierCode"].Visible = false;
                        gridQuery1.Cols["SupplierName"].Visible = false;
                    }
            	}
				else
					return;				
			}
            if (this.QueryCondition != null) 
				QueryOperation();
		}
        #endregion

        #region 事件
        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Each case string below must match a Tag set in InitializeComponent, or the click is
            // ignored.
            if(e.Button.Tag == null) return;
            switch (e.Button.Tag.ToString())
            {
                case "QueryButton":
                    QueryButtonOperation( true );
                    break;
                case "RefreshButton":
                    QueryButtonOperation( false);
                    break;
                case "SysHelpButton":
                    SendKeys.Send ("{F1}");
                    break;
                case "ExitButton":
                    this.Close();
                    break;
                case "GraphButton":
                    GraphButtonOperation();
                    break;
            }
        }

        private void Cg_StockCostCompList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape :    //ESC键退出
                    this.Close();
                    break;
            }
        }

        private void Cg_StockCostCompList_Load(object sender, System.EventArgs e)
        {
            // True runs the stored condition without the dialog; false opens the dialog first.
            if(ShowFormQuery ==true) QueryButtonOperation( false );
            if(ShowFormQuery ==false) QueryButtonOperation( true );
        }

        private void GraphButtonOperation()
        {
            // If the current row is one of the fixed header rows, for instance Row 0 when
            // Rows.Fixed is 1, there is no data row to chart.
            if (gridQuery1.Row < gridQuery1.Rows.Fixed) return;//行头退出

            CommonProcess myClass=new CommonProcess ();
            myClass.ShowChart(gridQuery1,"采购成本对比分析",1); 
        }
        #endregion
    }
}
