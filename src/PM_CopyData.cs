/*
 * A dialog that lists rows fetched from the web service, lets the user tick some of them, and
 * sends the ticked SortCode values, together with the current accounting year and period, to a
 * server-side copy command. On load, RefreshGrid fills the "Grid" control from the
 * "PM_CopyData_SortList" call and stores Kjyear and Period in fields. OkButton_Click later reads
 * those fields, so they are only meaningful after a load that returned rows. The select-all and
 * clear-all buttons write to the same Select column that OkButton_Click reads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using System.Data;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.PM
{
	public class PM_CopyData : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		private ZENLEREX.Win.UserControl.XPButton AllSelectButton;//新添加		
		private ZENLEREX.Win.UserControl.XPButton AllClearButton;//新添加

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// These stay 0 until RefreshGrid receives at least one row. OkButton_Click sends whatever
		/// values they hold at that moment.
		/// </summary>
		private int Kjyear = 0;
		private int Period = 0;


		public PM_CopyData()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing )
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
			this.AllSelectButton = new ZENLEREX.Win.UserControl.XPButton();
			this.AllClearButton = new ZENLEREX.Win.UserControl.XPButton();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.Name = "OkButton";
			this.OkButton.Text = "复制";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// DefaultButton
			// 
			this.DefaultButton.Location = new System.Drawing.Point(16,192);
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Text = "恢复结帐";
			this.DefaultButton.Visible = false;
			// 
			// AllSelectButton
			// 
			this.AllSelectButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(217)), ((System.Byte)(231)));
			this.AllSelectButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AllSelectButton.Location = new System.Drawing.Point(8,144);
			this.AllSelectButton.Name = "AllSelectButton";
			this.AllSelectButton.Size = new System.Drawing.Size(72,24);
			this.AllSelectButton.TabIndex = 10;
			this.AllSelectButton.Text = "全选";
			this.AllSelectButton.Click += new System.EventHandler(this.AllSelectButton_Click);
			// 
			// AllClearButton
			// 
			this.AllClearButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(217)), ((System.Byte)(231)));
			this.AllClearButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AllClearButton.Location = new System.Drawing.Point(88,144);
			this.AllClearButton.Name = "AllClearButton";
			this.AllClearButton.Size = new System.Drawing.Size(64,24);
			this.AllClearButton.TabIndex = 11;
			this.AllClearButton.Text = "全清";
			this.AllClearButton.Click += new System.EventHandler(this.AllClearButton_Click);
			// 
			// PM_CopyData
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6,14);
			this.ClientSize = new System.Drawing.Size(346,223);
			this.Controls.Add(this.AllClearButton);
			this.Controls.Add(this.AllSelectButton);
			this.InputControlsStylesCode = "PM_CopyData";
			this.Name = "PM_CopyData";
			this.StateExplain = false;
			this.Controls.SetChildIndex(this.AllSelectButton,0);
			this.Controls.SetChildIndex(this.AllClearButton,0);
			this.Controls.SetChildIndex(this.DefaultButton,0);
			this.Controls.SetChildIndex(this.OkButton,0);
			this.Load += new System.EventHandler(this.PM_CopyData_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Joins the SortCode of each ticked row into a comma-separated list. A code is appended
		/// only when CommonFunction.GetStringValue returns an empty string for it against the list
		/// built so far. For example, ticking rows with codes A and B gives "A,B".
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			string myEntry = "";
			string myEntrySelect = "";
#region 部门核算

			GridInput myGrid;
			 myGrid = (ZENLEREX.Win.UserControl.GridInput)FindControl("Grid");

			if (FindControl("Grid") != null)
			{
				int iRowIndex ;
				// Data rows start after the fixed header rows. For example, with Fixed = 1 and
				// AvailabilityDataRows = 3, the loop visits indexes 1 to 3.
				for(iRowIndex = myGrid.Rows.Fixed ;iRowIndex< myGrid.AvailabilityDataRows + myGrid.Rows.Fixed;iRowIndex++)
				{
					//查看选定的部门的SortCode 
					if(myGrid[iRowIndex,"Select"] != null && (bool)myGrid[iRowIndex,"Select"] == true)
					{
						myEntry = myGrid[iRowIndex,"SortCode"].ToString().Trim();
						if (CommonFunction.GetStringValue(myEntry,myEntrySelect,',') == string.Empty )
						{
							if(myEntrySelect !="") 
							{
								myEntrySelect = myEntrySelect + ","+ myEntry;
							}
							else
							{
							 myEntrySelect =  myEntry;
							}
						}

					}
				}
				
				// An empty list means no row was ticked, so the user gets an error and nothing is
				// sent.
				if(myEntrySelect == "")
				{
					MessageWindow.Show("请选定一条分录！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				else
				{
					// Each parameter becomes one row of Name, Value, FieldName and DataType. There
					// are three rows here: the SortCode list, Kjyear and Period. The table is then
					// attached to the dataset created for the "PM_CopyData_CopyData" command.
					DataTable ReturnPara = new DataTable("CopyCondition");
					ReturnPara.Columns.Add("Name");
					ReturnPara.Columns.Add("Value");
					ReturnPara.Columns.Add("FieldName");
					ReturnPara.Columns.Add("DataType");

					DataRow drData=ReturnPara.NewRow();
					drData["Name"]="SortCode";
					drData["Value"]=myEntrySelect;
					drData["FieldName"]="SortCode";
					drData["DataType"]="0";
					ReturnPara.Rows.Add(drData);
					drData=ReturnPara.NewRow();
					drData["Name"]="Kjyear";
					drData["Value"]=Kjyear;
					drData["FieldName"]="Kjyear";
					drData["DataType"]="0";
					ReturnPara.Rows.Add(drData);
					drData=ReturnPara.NewRow();
					drData["Name"]="Period";
					drData["Value"]=Period;
					drData["FieldName"]="Period";
					drData["DataType"]="0";
					ReturnPara.Rows.Add(drData);

					DataSet sendData = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("PM_CopyData_CopyData");
					sendData.Tables.Add(ReturnPara);

					DataSet backData = null;
					// Execute reports success through its return value. On failure, the message
					// shown comes from the first row of the "Exception" table in backData.
					if(StaticVariable.sZENLEREXWebService.Execute(sendData,ref backData))
					{
						MessageWindow.Show("数据复制完毕！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else
					{
						MessageWindow.Show(backData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					}

					

				}
			}
#endregion
		}

		private void PM_CopyData_Load(object sender, System.EventArgs e)
		{
			RefreshGrid();
		}

		private void RefreshGrid()
		{
			GridInput myGrid;
			myGrid = (ZENLEREX.Win.UserControl.GridInput)FindControl("Grid");

			DataSet sendData = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("PM_CopyData_SortList");
			DataSet backData = null;
			
			if(StaticVariable.sZENLEREXWebService.Execute(sendData,ref backData))
			{
				//在HXXD.Win.Common.GridInput上绑定DataTable
				if(FindControl("Grid") != null)
				{
					myGrid.GridDataSource = backData.Tables["ReturnTable"];
					// The year and period are read only when rows came back. With no rows, the
					// label and the fields keep their previous values. int.Parse throws if the
					// returned value is not an integer.
					if(backData.Tables["ReturnTable"].Rows.Count != 0)
					{
						string ct = backData.Tables["ReturnTableKjPeriod"].Rows[0]["Kjyear"].ToString() + "年" + backData.Tables["ReturnTableKjPeriod"].Rows[0]["Period"].ToString() +"月";
						FindControl("YearPeriod").Text = "会计期间:"	+ ct ;
						Kjyear = int.Parse (backData.Tables["ReturnTableKjPeriod"].Rows[0]["Kjyear"].ToString());
						Period = int.Parse (backData.Tables["ReturnTableKjPeriod"].Rows[0]["Period"].ToString());
						 
					}
				}
			
				
			}
			else
			{
				sendData.Dispose();
				MessageWindow.Show(backData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}


		}

		/// <summary>
		/// Uses the same row range as OkButton_Click, so only data rows are changed and the fixed
		/// header rows are left alone.
		/// </summary>
		private void AllSelectButton_Click(object sender, System.EventArgs e)
		{
			GridInput myGrid = (ZENLEREX.Win.UserControl.GridInput)FindControl("Grid");
			int iRowIndex;
			for(iRowIndex = myGrid.Rows.Fixed ;iRowIndex< myGrid.AvailabilityDataRows + myGrid.Rows.Fixed;iRowIndex++)
			{
				myGrid[iRowIndex,"Select"] = 1;
			}
		}

		private void AllClearButton_Click(object sender, System.EventArgs e)
		{
			GridInput myGrid = (ZENLEREX.Win.UserControl.GridInput)FindControl("Grid");
			int iRowIndex;
			for(iRowIndex = myGrid.Rows.Fixed ;iRowIndex< myGrid.AvailabilityDataRows + myGrid.Rows.Fixed;iRowIndex++)
			{
				myGrid[iRowIndex,"Select"] = 0;
			}
		}
	}	
}
