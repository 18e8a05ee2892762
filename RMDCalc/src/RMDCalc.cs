namespace RMDCalc
{
	using System;
	using System.IO;

	using Library;

	/// <summary>
	/// Required minimum distributions. Action "ULTFactor": the divisor of the IRS Uniform Lifetime
	/// Table (Treas. Reg. 1.401(a)(9)-9, Q&amp;A-2, as published in 2002) for DataPerson
	/// "ClientAge", in DataOut "RMDFactor"; 0 before distributions start at age 70.
	/// </summary>
	public class RMDCalc : BaseCalc
	{
		// Divisors for ages 70 to 115; 115 and older use the last one.
		private static readonly decimal[] ULT = {
			27.4m, 26.5m, 25.6m, 24.7m, 23.8m, 22.9m, 22.0m, 21.2m, 20.3m, 19.5m,
			18.7m, 17.9m, 17.1m, 16.3m, 15.5m, 14.8m, 14.1m, 13.4m, 12.7m, 12.0m,
			11.4m, 10.8m, 10.2m, 9.6m, 9.1m, 8.6m, 8.1m, 7.6m, 7.1m, 6.7m,
			6.3m, 5.9m, 5.5m, 5.2m, 4.9m, 4.5m, 4.2m, 3.9m, 3.7m, 3.4m,
			3.1m, 2.9m, 2.6m, 2.4m, 2.1m, 1.9m };
		private const int ULTStart = 70;

		public RMDCalc()
		{
			AssemblyInfo t = new AssemblyInfo();
			VNum = t.Version.ToString();
			Comment = t.Description;
			RPath = t.RPath;
		}

		public override void DoCalc(Packet DataPerson, Packet DataIn, Packet DataOut, string Action)
		{
			DataOut.Reset();
			DataOut["Version"] = VNum;
			string debug_file = string.Empty;
			if (DataIn.GetBoolean("Debug"))
			{
				debug_file = RPath + "RMDCalc.txt";
				DataOut["Debug"] = debug_file;
			}
			Debug dbg = new Debug(debug_file);
			try
			{
				switch (Action.Trim().ToUpper())
				{
				case "ULTFACTOR":
					{
						int age = DataPerson.GetInt32("ClientAge");
						decimal factor = 0m;
						if (age >= ULTStart)
							factor = ULT[Math.Min(age - ULTStart, ULT.Length - 1)];
						DataOut["RMDFactor"] = factor;
						break;
					}
				default:
					throw new Exception("Unknown action \"" + Action + "\"");
				}
			}
			catch (Exception x)
			{
				dbg.Exception(x.Message);
			}
			dbg.EndOfData();
		}
	}
}
