using System;

namespace Library
{
	/// <summary>
	/// Values stored as "Sex".
	/// </summary>
	public class Gender
	{
		public const int MALE = 0;
		public const int FEMALE = 1;
	}

	/// <summary>
	/// Full names built from their parts; blank parts are skipped.
	/// </summary>
	public class PersonName
	{
		/// <summary>
		/// "First Middle Last".
		/// </summary>
		public static string NameFull(string first, string middle, string last)
		{
			return Join(Join(Clean(first), Clean(middle), " "), Clean(last), " ");
		}

		/// <summary>
		/// "Last, First Middle".
		/// </summary>
		public static string NameFullReverse(string first, string middle, string last)
		{
			return Join(Clean(last), Join(Clean(first), Clean(middle), " "), ", ");
		}

		private static string Clean(string s)
		{
			return (s == null) ? "" : s.Trim();
		}

		private static string Join(string a, string b, string between)
		{
			if (a.Length == 0) return b;
			if (b.Length == 0) return a;
			return a + between + b;
		}
	}
}
