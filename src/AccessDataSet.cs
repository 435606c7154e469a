/*
 * Builds an empty request DataSet whose name carries the service function code.
 */
using System.Data;

namespace ZENLEREX.Win.Common
{
	public class AccessDataSet
	{
		/// <summary>
		/// 新建请求数据集，以服务功能名为其 DataSetName。
		/// </summary>
		public DataSet CreatInDataSet(string functionCode)
		{
			return new DataSet(functionCode);
		}
	}
}
