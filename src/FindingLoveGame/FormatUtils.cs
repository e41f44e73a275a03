/*
 * Shortens an integer amount for display by dividing it by 1000 until it falls below 10000, then
 * adding the suffix for the number of divisions.
 */
using System.Collections.Generic;
using System.Globalization;

namespace FindingLoveGame
{
	public class FormatUtils
	{
		public static string FormatMoney(int value)
		{
			float        num    = value;
			List<string> list   = new List<string> {"", "K", "M", "G", "T", "P", "E", "Z", "Y", "B", "N", "D"};
			string       result = "";
			for (int i = 0; i < list.Count; i++)
			{
				// Example: 1234567 is divided once to 1234.567, then printed in fixed-point format
				// with the "K" suffix.
				if (num >= 10000)
				{
					num /= 1000;
				}
				else if (i == 0)
				{
					result = num.ToString(CultureInfo.InvariantCulture);
					break;
				}
				else
				{
					result = num.ToString("F") + list[i];
					break;
				}
			}

			if (result == "")
			{
				result = num.ToString("F1") + "U";
			}
			return result;
		}
	}
}
