// 应用服务器的替身：不连服务器，在本进程内按 DataFile 所指的数据文件回答 PM_CopyData 的服务功能。
using System;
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
