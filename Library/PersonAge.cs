namespace Library
{
	using System;

	public class PersonAge
	{
		/// <summary>Age at the last birthday on or before asOf.</summary>
		public static int CalcAgeLast(DateTime dob, DateTime asOf)
		{
			int age = asOf.Year - dob.Year;
			if (asOf.Date < dob.Date.AddYears(age))
				age -= 1;
			return age;
		}
	}
}
