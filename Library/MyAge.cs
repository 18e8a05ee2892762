using System;

namespace Library
{
	/// <summary>
	/// The client's age, from a date of birth (age at last birthday as of today) or typed.
	/// Changed reports true only when the age itself changes.
	/// </summary>
	public class MyAge
	{
		public DateTime DOB = DateTime.MinValue;
		public int AgeLast = -1;

		public bool Changed(DateTime dob)
		{
			DOB = dob;
			DateTime today = DateTime.Today;
			int age = today.Year - dob.Year;
			if (today.Month < dob.Month || (today.Month == dob.Month && today.Day < dob.Day))
			{
				age--;
			}
			return Changed(age);
		}

		public bool Changed(int age)
		{
			if (age == AgeLast) return false;
			AgeLast = age;
			return true;
		}
	}
}
