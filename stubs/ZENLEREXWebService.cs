// 应用服务器的替身：不连服务器，在本进程内按 DataFile 所指的数据文件回答 PM_CopyData 的两个服务功能。
using System;
using System.Collections;
using System.Data;
using System.IO;

namespace ZENLEREX.Win.Common
{
	public class ZENLEREXWebService
	{
		/// <summary>
		/// 数据文件：Sort（类别）、KjPeriod（当前会计期间）、Data（各类别各期间的数据行）。
		/// </summary>
		public static string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PM.xml");

		public bool Execute(DataSet inData, ref DataSet outData)
		{
			outData = new DataSet();
			try
			{
				DataSet pm = new DataSet();
				pm.ReadXml(DataFile);
				if (inData.DataSetName == "PM_CopyData_SortList")
				{
					DataTable sort = pm.Tables["Sort"].Copy();
					sort.TableName = "ReturnTable";
					sort.Columns.Add("Select", typeof(bool));
					sort.Columns["Select"].SetOrdinal(0);
					foreach (DataRow row in sort.Rows)
					{
						row["Select"] = false;
					}
					DataTable kjPeriod = pm.Tables["KjPeriod"].Copy();
					kjPeriod.TableName = "ReturnTableKjPeriod";
					outData.Tables.Add(sort);
					outData.Tables.Add(kjPeriod);
				}
				else if (inData.DataSetName == "PM_CopyData_CopyData")
				{
					DataTable condition = inData.Tables["CopyCondition"];
					ArrayList codes = new ArrayList(condition.Select("Name = 'SortCode'")[0]["Value"].ToString().Split(','));
					string kjyear = condition.Select("Name = 'Kjyear'")[0]["Value"].ToString();
					string period = condition.Select("Name = 'Period'")[0]["Value"].ToString();
					//1 月的上一期是上年 12 月
					string fromKjyear = period == "1" ? (int.Parse(kjyear) - 1).ToString() : kjyear;
					string fromPeriod = period == "1" ? "12" : (int.Parse(period) - 1).ToString();
					DataTable data = pm.Tables["Data"];
					foreach (DataRow row in data.Select())
					{
						if (!codes.Contains(row["SortCode"].ToString()))
						{
							continue;
						}
						if (row["Kjyear"].ToString() == kjyear && row["Period"].ToString() == period)
						{
							data.Rows.Remove(row);
						}
						else if (row["Kjyear"].ToString() == fromKjyear && row["Period"].ToString() == fromPeriod)
						{
							DataRow copy = data.Rows.Add(row.ItemArray);
							copy["Kjyear"] = kjyear;
							copy["Period"] = period;
						}
					}
					pm.WriteXml(DataFile);
				}
				else
				{
					throw new ArgumentException("未知的服务功能：" + inData.DataSetName);
				}
				return true;
			}
			catch (Exception ex)
			{
				DataTable exception = outData.Tables.Add("Exception");
				exception.Columns.Add("Message");
				exception.Rows.Add(new object[] { ex.Message });
				return false;
			}
		}
	}
}
