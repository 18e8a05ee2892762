namespace Tax1040Calc
{
	using System;

	using Library;

	/// <summary>
	/// Federal income tax (Form 1040) for one tax year. Action "QuickTax".
	/// The law is the one published for the base year 2010 (Rev. Proc. 2009-50): six brackets,
	/// standard deduction, personal exemption and child credit. Amounts are carried to TaxYear by
	/// InflationAdj (a fraction a year, compounded, in whole dollars); from BumpYear on,
	/// every bracket rate is changed by BumpRate percent of itself.
	/// Switches: isStock20 taxes StockIncome at 20% apart from the brackets (otherwise it is
	/// ordinary income); isObama28 (proposed 28% limit on itemized deductions) lets itemized
	/// deductions lower the tax by at most 28% of their amount; isHR3200 (proposed health care
	/// surcharge, H.R. 3200 of 2009) adds 1%, 1.5% and 5.4% of income over $350,000, $500,000 and
	/// $1,000,000 (80% of those amounts when not filing jointly, 50% when filing separately).
	/// </summary>
	public class Tax1040Calc : BaseCalc
	{
		// Filing status: 0 single, 1 married filing jointly, 2 married filing separately, 3 head of household.
		private const int BaseYear = 2010;
		private static readonly decimal[] Rates = { 10m, 15m, 25m, 28m, 33m, 35m };
		// Top of every bracket but the last, by filing status.
		private static readonly decimal[,] Tops = {
			{ 8375m, 34000m, 82400m, 171850m, 373650m },
			{ 16750m, 68000m, 137300m, 209250m, 373650m },
			{ 8375m, 34000m, 68650m, 104625m, 186825m },
			{ 11950m, 45550m, 117650m, 190550m, 373650m } };
		private static readonly decimal[] Standard = { 5700m, 11400m, 5700m, 8400m };
		private const decimal Exemption = 3650m;
		private const decimal ChildCredit = 1000m;
		// The child credit falls by $50 for each $1,000 (or part) of income over these (not indexed).
		private static readonly decimal[] CreditFrom = { 75000m, 110000m, 55000m, 75000m };
		private const decimal StockRate = 20m;
		private const decimal LimitRate = 28m;
		private static readonly decimal[] SurchargeFrom = { 350000m, 500000m, 1000000m };
		private static readonly decimal[] SurchargeRate = { 1m, 1.5m, 5.4m };
		private static readonly decimal[] SurchargeShare = { 0.8m, 1m, 0.5m, 0.8m };

		public Tax1040Calc()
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
				debug_file = RPath + "Tax1040Calc.txt";
				DataOut["Debug"] = debug_file;
			}
			Debug dbg = new Debug(debug_file);
			try
			{
				switch (Action.Trim().ToUpper())
				{
				case "QUICKTAX":
					QuickTax(DataIn, DataOut);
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

		private void QuickTax(Packet p, Packet o)
		{
			int year = p.GetInt32("TaxYear");
			int status = p.GetInt32("FilingStatus");
			decimal agi = p.GetDecimal("AdjustedGross");
			decimal stock = p.GetDecimal("StockIncome");
			bool stock20 = p.GetBoolean("isStock20");
			bool standard = p.GetBoolean("DeductStandard");
			decimal factor = (decimal)Math.Pow(1.0 + (double)p.GetDecimal("InflationAdj"), year - BaseYear);
			decimal bump = 1m;
			if (year >= p.GetInt32("BumpYear"))
				bump += p.GetDecimal("BumpRate") * .01m;
			decimal[] rate = new decimal[Rates.Length];
			decimal[] top = new decimal[Rates.Length];
			for (int i = 0; i < Rates.Length; i++)
			{
				rate[i] = Rates[i] * bump;
				top[i] = i < Rates.Length - 1 ? Adjust(Tops[status, i], factor) : decimal.MaxValue;
			}
			decimal income = agi + stock;
			decimal ordinary = stock20 ? agi : income;
			decimal deductions = standard ? Adjust(Standard[status], factor) : p.GetDecimal("DeductItemized");
			decimal exemptions = p.GetInt32("Exemptions") * Adjust(Exemption, factor);
			decimal taxable = Math.Max(0m, ordinary - deductions - exemptions);
			decimal tax = TaxOn(taxable, rate, top, o);
			// The marginal rate is the one the next dollar of taxable income pays.
			int reached = 0;
			while (taxable >= top[reached])
				reached++;
			if (stock20)
				tax += Math.Round(stock * StockRate * .01m, 2);
			if (p.GetBoolean("isObama28") && !standard)
			{
				decimal saved = TaxOn(Math.Max(0m, ordinary - exemptions), rate, top, null) - TaxOn(taxable, rate, top, null);
				tax += Math.Max(0m, saved - Math.Round(deductions * LimitRate * .01m, 2));
			}
			if (p.GetBoolean("isHR3200"))
			{
				for (int i = 0; i < SurchargeFrom.Length; i++)
				{
					decimal from = SurchargeFrom[i] * SurchargeShare[status];
					decimal to = i < SurchargeFrom.Length - 1 ? SurchargeFrom[i + 1] * SurchargeShare[status] : decimal.MaxValue;
					tax += Math.Round(Math.Max(0m, Math.Min(income, to) - from) * SurchargeRate[i] * .01m, 2);
				}
			}
			decimal credit = p.GetInt32("Exemptions16") * Adjust(ChildCredit, factor);
			if (income > CreditFrom[status])
				credit -= 50m * Math.Ceiling((income - CreditFrom[status]) / 1000m);
			credit = Math.Min(tax, Math.Max(0m, credit));
			o["Deductions"] = deductions;
			o["Exemptions"] = exemptions;
			o["TaxableIncome"] = taxable;
			o["TaxGross"] = tax;
			o["TaxBracket"] = Math.Round(rate[reached], 2);
			o["ChildCredit"] = credit;
			o["Tax"] = tax - credit;
		}

		private static decimal Adjust(decimal amount, decimal factor)
		{
			return Math.Round(amount * factor, 0);
		}

		/// <summary>
		/// The tax on taxable income bracket by bracket; with o, each bracket's amount, rate and tax
		/// are written to it as Tier1.., Tier1Pct.., Tier1Tax...
		/// </summary>
		private static decimal TaxOn(decimal taxable, decimal[] rate, decimal[] top, Packet o)
		{
			decimal tax = 0m;
			decimal low = 0m;
			for (int i = 0; i < rate.Length; i++)
			{
				decimal amount = Math.Max(0m, Math.Min(taxable, top[i]) - low);
				decimal tier_tax = Math.Round(amount * rate[i] * .01m, 2);
				tax += tier_tax;
				if (o != null)
				{
					o["Tier" + (i + 1)] = amount;
					o["Tier" + (i + 1) + "Pct"] = Math.Round(rate[i], 2);
					o["Tier" + (i + 1) + "Tax"] = tier_tax;
				}
				low = top[i];
			}
			return tax;
		}
	}
}
