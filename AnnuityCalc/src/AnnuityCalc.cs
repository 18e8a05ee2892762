namespace AnnuityCalc
{
	using System;

	using Library;

	/// <summary>
	/// Product calculator of the deferred annuities in Generic.NETRes, named by their ObjCalc.
	/// The product profile comes in DataIn["Profile"] with Root on the product record, and every
	/// parameter is read relative to it. Rates and bonuses are in percent units.
	/// </summary>
	public class AnnuityCalc : BaseCalc
	{
		public AnnuityCalc()
		{
			AssemblyInfo t = new AssemblyInfo();
			VNum = t.Version.ToString();
			Comment = t.Description;
			RPath = t.RPath;
			VNum = "1";
		}

		public override void DoCalc(Packet DataPerson, Packet DataIn, Packet DataOut, string Action)
		{
			DataOut.Reset();
			DataOut["Version"] = VNum;
			string debug_file = string.Empty;
			if (DataIn.GetBoolean("Debug"))
			{
				debug_file = (RPath + "AnnuityCalc.txt");
				DataOut["Debug"] = debug_file;
			}
			Debug dbg = new Debug(debug_file);
			try
			{
				MyProduct product = new MyProduct();
				product.Read((ProdProfile)DataIn["Profile"]);
				switch (Action.Trim().ToUpper())
				{
				case "GETINFO":
					product.WriteInfo(DataIn, DataOut);
					break;
				case "VALUES":
					product.DoValues(DataIn, DataOut);
					break;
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

		class MyRider
		{
			public string NAME;
			public int AGE_FROM;
			public int AGE_TO;
			public decimal ROLLUP;
			public decimal PAYOUT;
			public decimal FEE;
		}

		class MyProduct
		{
			public string STATES;
			public int AGE_MIN;
			public int AGE_MAX;
			public int AGE_EXPIRE;
			public decimal PREM_MIN;
			public decimal PREM_MAX;
			public decimal G_RATE;
			public decimal I_RATE;
			public decimal BONUS_RATE;
			public decimal BONUS_PREMIUM;
			public int GUAR_PERIOD;
			public int GUAR_YEARS;
			public decimal[] SURR_CHARGE;
			public decimal FREE_PCT;
			public MyRider[] RIDER;

			public void Read(ProdProfile p)
			{
				STATES = p.GetString("States").Trim();
				AGE_MIN = TextForm.GetInt32(p.GetString("AgeMin"));
				AGE_MAX = TextForm.GetInt32(p.GetString("AgeMax"));
				AGE_EXPIRE = TextForm.GetInt32(p.GetString("AgeExpire"));
				PREM_MIN = TextForm.GetDecimal(p.GetString("PremMin"));
				PREM_MAX = TextForm.GetDecimal(p.GetString("PremMax"));
				G_RATE = TextForm.GetDecimal(p.GetString("GRate"));
				I_RATE = TextForm.GetDecimal(p.GetString("IRate"));
				BONUS_RATE = TextForm.GetDecimal(p.GetString("BonusRate"));
				BONUS_PREMIUM = TextForm.GetDecimal(p.GetString("BonusPremium"));
				GUAR_PERIOD = TextForm.GetInt32(p.GetString("GuarPeriod"));
				GUAR_YEARS = TextForm.GetInt32(p.GetString("GuarYears"));
				// The surrender charges are listed by contract year, "7,6,5" being three
				// surrender years; the list length is the product's surrender years.
				string surr = p.GetString("SurrCharge").Trim();
				string[] list = surr.Length > 0 ? surr.Split(',') : new string[0];
				SURR_CHARGE = new decimal[list.Length];
				for (int i = 0; i < list.Length; i++) SURR_CHARGE[i] = TextForm.GetDecimal(list[i]);
				FREE_PCT = TextForm.GetDecimal(p.GetString("FreeWithdrawal"));
				// Riders are the records LIBR(1), LIBR(2) ... up to the first without a name.
				int n = 0;
				while (p.GetString("LIBR(" + (n + 1) + ").Name").Length > 0) n++;
				RIDER = new MyRider[n];
				for (int i = 0; i < n; i++)
				{
					string r = "LIBR(" + (i + 1) + ").";
					MyRider t = new MyRider();
					t.NAME = p.GetString(r + "Name");
					t.AGE_FROM = TextForm.GetInt32(p.GetString(r + "AgeFrom"));
					t.AGE_TO = TextForm.GetInt32(p.GetString(r + "AgeTo"));
					t.ROLLUP = TextForm.GetDecimal(p.GetString(r + "Rollup"));
					t.PAYOUT = TextForm.GetDecimal(p.GetString(r + "Payout"));
					t.FEE = TextForm.GetDecimal(p.GetString(r + "Fee"));
					RIDER[i] = t;
				}
			}

			public void WriteInfo(Packet data_in, Packet p)
			{
				// An empty state list approves the product everywhere.
				bool approved = STATES.Length == 0;
				string state = data_in.GetString("PropStateCode").Trim();
				foreach (string s in STATES.Split(','))
				{
					if (state.Length > 0 && string.Compare(s.Trim(), state, true) == 0) approved = true;
				}
				p["StateApproval"] = approved;
				p["AgeMin"] = AGE_MIN;
				p["AgeMax"] = AGE_MAX;
				p["AgeExpire"] = AGE_EXPIRE;
				p["PremSingleMin"] = PREM_MIN;
				p["PremSingleMax"] = PREM_MAX;
				p["GRate"] = G_RATE;
				p["IRate"] = I_RATE;
				p["BonusRate"] = BONUS_RATE;
				p["BonusPremium"] = BONUS_PREMIUM;
				p["GuarPeriod"] = GUAR_PERIOD;
				p["GuarYears"] = GUAR_YEARS;
				p["SurrYears"] = SURR_CHARGE.Length;
				for (int i = 0; i < RIDER.Length; i++)
				{
					Packet r = new Packet();
					r["AgeFrom"] = RIDER[i].AGE_FROM;
					r["AgeTo"] = RIDER[i].AGE_TO;
					r["Name"] = RIDER[i].NAME;
					p["LIBR", i] = r;
				}
			}

			/// <summary>
			/// One row per age from AgeStart: the value at the start of the year earns the year's
			/// rate, then the withdrawal (or rider income and fee) leaves at its end. The first
			/// year's rate adds the interest bonus; after the guarantee period the guaranteed rate
			/// applies. An override rate (indexed and variable products) replaces the current one.
			/// </summary>
			public void DoValues(Packet data_in, Packet p)
			{
				int a_start = data_in.GetInt32("AgeStart");
				int a_stop = data_in.GetInt32("AgeStop");
				decimal premium = data_in.GetDecimal("Premium");
				decimal rate = I_RATE;
				if (data_in.TestValue("OverrideIRate")) rate = data_in.GetDecimal("OverrideIRate");
				MyRider rider = null;
				int rider_age = 0;
				// LIBRCode is the 1-based position of the rider in the LIBR list.
				int code = TextForm.GetInt32(data_in.GetString("LIBRCode"));
				if (code > 0 && code <= RIDER.Length)
				{
					rider = RIDER[code - 1];
					rider_age = Math.Min(rider.AGE_TO, Math.Max(rider.AGE_FROM, data_in.GetInt32("LIBRAge")));
				}
				decimal value = premium + premium * BONUS_PREMIUM * .01m;
				decimal income_base = value;
				decimal income = 0;
				for (int a = a_start; a < a_stop; a++)
				{
					int y = a - a_start;
					decimal r = rate;
					if (GUAR_PERIOD > 0 && y >= GUAR_PERIOD) r = G_RATE;
					if (y == 0) r += BONUS_RATE;
					decimal interest = value * r * .01m;
					value += interest;
					decimal with = 0;
					if (rider != null)
					{
						// The income base grows by the roll-up until income starts; from then on
						// the rider pays a level income for life, also once the value is used up.
						if (a < rider_age) income_base += income_base * rider.ROLLUP * .01m;
						else
						{
							if (income == 0) income = income_base * rider.PAYOUT * .01m;
							p["IRB", a] = Math.Round(income, 2);
						}
						value -= Math.Min(value, value * rider.FEE * .01m + income);
					}
					else
					{
						with = Math.Min(value, data_in.GetDecimal("MW", a));
						// Within the surrender years a withdrawal above the free amount pays the
						// year's surrender charge on the excess, out of the remaining value.
						decimal charge = 0;
						if (y < SURR_CHARGE.Length)
						{
							decimal free = (value - interest) * FREE_PCT * .01m;
							charge = Math.Max(0, with - free) * SURR_CHARGE[y] * .01m;
						}
						value -= with;
						value -= Math.Min(value, charge);
						p["IW", a] = Math.Round(with, 2);
					}
					p["II", a] = Math.Round(interest, 2);
					p["IAV", a] = Math.Round(value, 2);
				}
			}
		}
	}
}
