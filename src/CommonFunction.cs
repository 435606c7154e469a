namespace ZENLEREX.Win.Common
{
	public class CommonFunction
	{
		/// <summary>
		/// 在以 separator 分隔的 list 中查找 value：找到时返回该项，否则返回 string.Empty。
		/// </summary>
		public static string GetStringValue(string value, string list, char separator)
		{
			foreach (string item in list.Split(separator))
			{
				if (item == value)
				{
					return item;
				}
			}
			return string.Empty;
		}
	}
}
