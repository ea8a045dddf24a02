using System.Globalization;

namespace FirebirdSql.Data.Common
{
	internal sealed class GlobalizationHelper
	{
		#region · Static Methods ·

		public static bool CultureAwareCompare(string strA, string strB)
		{
			return CultureInfo.CurrentCulture.CompareInfo.Compare(strA, strB, CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth | CompareOptions.IgnoreCase) == 0;
		}

		#endregion
	}
}
