namespace Library
{
	using System;
	using System.Globalization;
	using System.Text;

	/// <summary>
	/// Number formatting for the screens and the proposal, and lenient parsing of what they show:
	/// "$", ",", "%" and blanks are ignored, empty or unreadable text reads as 0, and percent text
	/// stays in percent units ("5.00%" reads 5).
	/// </summary>
	public class TextForm
	{
		private static readonly NumberFormatInfo number = CultureInfo.InvariantCulture.NumberFormat;

		public static decimal GetDecimal(string text)
		{
			if (text == null)
				return 0m;
			StringBuilder s = new StringBuilder();
			foreach (char c in text)
			{
				if (c != '$' && c != ',' && c != '%' && !char.IsWhiteSpace(c))
					s.Append(c);
			}
			decimal d;
			if (!decimal.TryParse(s.ToString(), NumberStyles.Number, number, out d))
				return 0m;
			// Drop trailing zeros, so "5.00%" shows as 5 for editing.
			return d / 1.000000000000000000000000000000000m;
		}

		public static double GetDouble(string text)
		{
			return (double)GetDecimal(text);
		}

		public static int GetInt32(string text)
		{
			decimal d = GetDecimal(text);
			if (d > int.MaxValue || d < int.MinValue)
				return 0;
			return (int)Math.Round(d);
		}

		public static string SetDollar(decimal value, int decimals)
		{
			string s = Math.Abs(value).ToString("N" + decimals, number);
			return (Math.Round(value, decimals) < 0m ? "-$" : "$") + s;
		}

		public static string SetPercent(decimal value, int decimals)
		{
			return value.ToString("N" + decimals, number) + "%";
		}

		public static string SetReal(decimal value, int decimals)
		{
			return value.ToString("N" + decimals, number);
		}

		public static string SetInteger(int value)
		{
			return value.ToString("N0", number);
		}
	}
}
