using System;
using System.IO;
using Library;
using Xunit;

/// <summary>
/// The shipped product profiles (Generic.NETRes), their calculator (AnnuityCalc) and conversions
/// into them through RothCalc, each run by name from the built folder as the form runs them.
/// </summary>
public class ProductTests
{
	static readonly string RPath = Path.GetDirectoryName(new Uri(typeof(ProductTests).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar;

	/// <summary>Every "_*.XML" member of Generic.NETRes merged under "Profile", as
	/// RothForm.LoadProfile reads them.</summary>
	static ProdProfile LoadProfile()
	{
		string pfile = RPath + "Generic.NETRes";
		ProdProfile profile = new ProdProfile();
		ResFileDir dir = new ResFile().GetDir(pfile);
		for (int p = 0; p < dir.Directory.Count; p++)
		{
			string name = ((ResFileDirEntry)dir.Directory[p]).Name.ToUpper();
			if (name.StartsWith("_") && name.EndsWith(".XML"))
				profile.MarkupIn(new ResLoad().LoadString(pfile + "|" + name), "Profile");
		}
		return profile;
	}

	/// <summary>The product calculator named by the product's ObjCalc, as RothCalc calls it.</summary>
	static Packet Product(string index, Packet din, string action)
	{
		ProdProfile profile = LoadProfile();
		profile.Root = "Product(" + index + ")";
		Packet person = new Packet();
		person["ClientAge"] = din.GetInt32("AgeStart");
		Packet dout = new Packet();
		ProdCalcLoad.Invoke(RPath, profile.GetString("ObjCalc"), profile, person, din, dout, action);
		return dout;
	}

	static Packet ProductIn(int age, string state)
	{
		Packet din = new Packet();
		din["DateOfProposal"] = DateTime.Today;
		din["AgeStart"] = age;
		din["AgeStop"] = 100;
		din["PropStateCode"] = state;
		din["Type"] = 1;
		return din;
	}

	// Members are found whatever their case, copied out whole, and a missing member or
	// container throws (the callers catch it and keep their defaults).
	[Fact]
	public void ContainerMembers()
	{
		string pfile = RPath + "Generic.NETRes";
		ResLoad rload = new ResLoad();
		string dest = Path.GetTempFileName();
		rload.Extract(pfile + "|_samplea.xml", dest);
		Assert.Equal(rload.LoadString(pfile + "|_SAMPLEA.XML"), File.ReadAllText(dest));
		File.Delete(dest);
		Assert.ThrowsAny<Exception>(() => rload.LoadString(pfile + "|Nothing.XML"));
		Assert.ThrowsAny<Exception>(() => rload.LoadString(RPath + "Nothing.NETRes|_SampleA.XML"));
	}

	[Fact]
	public void ProfilesListTheProductsWithTheirCompanies()
	{
		ProdProfile profile = LoadProfile();
		string[] record = profile.ListRecord("");
		Assert.Equal(3, record.Length);
		foreach (string r in record)
		{
			Assert.Equal("Product(" + profile.GetString(r + ".Index") + ")", r);
			Assert.NotEqual("", profile.GetString(r + ".Company().Name"));
			Assert.Contains(profile.GetString(r + ".Type"), new string[] { "SPDA", "FPDA" });
			profile.Root = r;
			Assert.True(profile.GetData("DateOn") is DateTime && (DateTime)profile.GetData("DateOn") <= DateTime.Today);
			Assert.Equal("AnnuityCalc", profile.GetString("ObjCalc"));
			profile.Root = "";
		}
	}

	[Theory]
	[InlineData("ALD5", "Annuity", "NY", true, 18, 85, 5000, 1000000, 3.50, 1.00, 0, 5, 0)]
	[InlineData("COB10", "EIA", "NY", true, 40, 80, 10000, 750000, 0, 0, 7.00, 10, 1)]
	[InlineData("MAPVA", "VA", "NM", true, 0, 80, 25000, 2000000, 0, 0, 0, 7, 0)]
	[InlineData("MAPVA", "VA", "NY", false, 0, 80, 25000, 2000000, 0, 0, 0, 7, 0)]
	public void GetInfo(string index, string cls, string state, bool approved, int age_min, int age_max,
		int prem_min, int prem_max, double i_rate, double bonus_rate, double bonus_prem, int surr, int riders)
	{
		ProdProfile profile = LoadProfile();
		Assert.Equal(cls, profile.GetString("Product(" + index + ").Class"));
		Packet info = Product(index, ProductIn(60, state), "GetInfo");
		Assert.Equal(approved, info.GetBoolean("StateApproval"));
		Assert.Equal(age_min, info.GetInt32("AgeMin"));
		Assert.Equal(age_max, info.GetInt32("AgeMax"));
		Assert.Equal((decimal)prem_min, info.GetDecimal("PremSingleMin"));
		Assert.Equal((decimal)prem_max, info.GetDecimal("PremSingleMax"));
		Assert.Equal((decimal)i_rate, info.GetDecimal("IRate"));
		Assert.Equal((decimal)bonus_rate, info.GetDecimal("BonusRate"));
		Assert.Equal((decimal)bonus_prem, info.GetDecimal("BonusPremium"));
		Assert.Equal(surr, info.GetInt32("SurrYears"));
		Assert.Equal(riders, info.SizeArray("LIBR"));
		if (riders > 0)
		{
			Assert.Equal("Lifetime Income Rider", info.GetPacket("LIBR", 0).GetString("Name"));
			Assert.Equal(95, info.GetPacket("LIBR", 0).GetInt32("AgeTo"));
		}
	}

	// 100,000 at 60, no withdrawals: the first year earns the rate plus the interest bonus on
	// the premium plus its bonus; indexed and variable products take the override rate.
	[Theory]
	[InlineData("ALD5", 0, 104500, 4500)]        // 3.50% + 1.00% bonus
	[InlineData("COB10", 5, 112350, 5350)]       // 107,000 (7% premium bonus) at 5%
	[InlineData("MAPVA", 5, 105000, 5000)]
	public void ValuesFirstYear(string index, int over, int value, int interest)
	{
		Packet din = ProductIn(60, "NM");
		din["Premium"] = 100000m;
		if (over > 0) din["OverrideIRate"] = (decimal)over;
		Packet dout = Product(index, din, "Values");
		Assert.Equal((decimal)value, dout.GetDecimal("IAV", 60));
		Assert.Equal((decimal)interest, dout.GetDecimal("II", 60));
		Assert.True(dout.GetDecimal("IAV", 99) > dout.GetDecimal("IAV", 60));
	}

	[Fact]
	public void ValuesRateFallsToGuaranteedAfterItsPeriod()
	{
		Packet din = ProductIn(60, "NM");
		din["Premium"] = 100000m;
		Packet dout = Product("ALD5", din, "Values");
		decimal v4 = dout.GetDecimal("IAV", 64);
		Assert.Equal(Math.Round(v4 * .01m, 2), dout.GetDecimal("II", 65));
		Assert.Equal(Math.Round(dout.GetDecimal("IAV", 63) * .035m, 2), dout.GetDecimal("II", 64));
	}

	// A withdrawal in the surrender years pays the year's charge on what exceeds 10% of the
	// value; after them it is free. More than the value leaves nothing and takes only the value.
	[Theory]
	[InlineData(60, 20000, 20000, 83800)]     // 104,500 - 20,000 - 7% of 10,000
	[InlineData(60, 10000, 10000, 94500)]     // within the free amount
	[InlineData(60, 500000, 104500, 0)]
	public void ValuesWithdrawalAndSurrenderCharge(int age, int want, int got, int value)
	{
		Packet din = ProductIn(60, "NM");
		din["Premium"] = 100000m;
		din["WithType"] = "Amount";
		din["ModeWith"] = 0;
		din["MW", age] = (decimal)want;
		Packet dout = Product("ALD5", din, "Values");
		Assert.Equal((decimal)got, dout.GetDecimal("IW", age));
		Assert.Equal((decimal)value, dout.GetDecimal("IAV", age));
	}

	// The rider's base rolls up 6% a year until its income starts at LIBRAge and pays 5% of it
	// for life, also once the value is spent; LIBRCode is its 1-based place in LIBR.
	[Theory]
	[InlineData("1", 65, 7159.51)]
	[InlineData("1", 50, 5350.00)]   // raised to the rider's first age, 55 < 60: income at once
	[InlineData("", 65, 0)]
	[InlineData("2", 65, 0)]
	public void ValuesIncomeRider(string code, int age, double income)
	{
		Packet din = ProductIn(60, "NM");
		din["Premium"] = 100000m;
		din["OverrideIRate"] = 5.00m;
		din["LIBRCode"] = code;
		din["LIBRAge"] = age;
		din["LIBRMode"] = 0;
		Packet dout = Product("COB10", din, "Values");
		Assert.Equal((decimal)income, dout.GetDecimal("IRB", Math.Max(65, age)));
		Assert.Equal((decimal)income, dout.GetDecimal("IRB", 99));
		Assert.Equal(age < 60 ? (decimal)income : 0m, dout.GetDecimal("IRB", 60));
		if (income > 0 && age == 65)
			Assert.Equal(0m, dout.GetDecimal("IAV", 99));
	}

	// ---- Conversions through RothCalc "Values" ----

	/// <summary>A single client aged 60 (to 85) with a 300,000 plan at 5%, 100,000 of savings
	/// at 3% and a 400,000 home, and one conversion dated today.</summary>
	static Packet Case(string index, decimal amount, int tax_pay, int income)
	{
		Packet din = new Packet();
		din["TaxStatus"] = 0;
		din["HasClientSecurity"] = true;
		for (int a = 60; a < 100; a++) din["ClientSecurityIncome", a] = a < 66 ? 0m : 24000m;
		din["HasPlan"] = true;
		din["PlanValue"] = 300000m;
		din["PlanRate"] = 5m;
		din["HasSaving"] = true;
		din["SavingValue"] = 100000m;
		din["SavingRate"] = 3m;
		din["HomeValue"] = 400000m;
		din["HomeRate"] = 3m;
		din["Conversion", 0] = Conversion(index, amount, DateTime.Today, tax_pay, income);
		return din;
	}

	static Packet Conversion(string index, decimal amount, DateTime date, int tax_pay, int income)
	{
		Packet c = new Packet();
		c["Description"] = index + " conversion";
		c["AllAvailable"] = amount == 0;
		c["Amount"] = amount;
		c["Date"] = date;
		c["ProductIndex"] = index;
		c["TaxPay"] = tax_pay;
		c["TaxYear"] = 0;
		c["Income"] = income;
		return c;
	}

	static Packet Roth(Packet din)
	{
		Packet person = new Packet();
		person["ClientAge"] = 60;
		person["ClientLifeExpAge"] = 85;
		person["ClientStateCode"] = "NM";
		din["Profile"] = LoadProfile();
		Packet dout = new Packet();
		BaseCalcLoad.Invoke(RPath, "RothCalc", person, din, dout, "Values");
		return dout;
	}

	// A fixed amount into each product: the amount is converted and taxed in its year, lands in
	// the product, and the result changes with the amount and the product.
	[Theory]
	[InlineData("ALD5")]
	[InlineData("COB10")]
	[InlineData("MAPVA")]
	public void ConvertFixedAmount(string index)
	{
		Packet small = Roth(Case(index, 50000m, 0, 0));
		Packet large = Roth(Case(index, 100000m, 0, 0));
		Packet other = Roth(Case(index == "ALD5" ? "MAPVA" : "ALD5", 100000m, 0, 0));
		Assert.Equal(0, large.GetInt32("ErrorCode"));
		Packet after = large.GetPacket("After");
		Packet conv = after.GetPacket("Conversion", 0);
		Assert.Equal(100000m, conv.GetDecimal("Amount"));
		Assert.Equal(100000m, after.GetDecimal("AddGross", 60));
		Assert.True(after.GetDecimal("AddDue", 60) > 0);
		Assert.Equal(large.GetDecimal("TotalCost"), after.GetDecimal("TotalAddDue"));
		Assert.Equal(large.GetDecimal("DeltaUnused") + large.GetDecimal("DeltaBalance"), large.GetDecimal("TotalBenefit"));
		Assert.Equal(conv.GetDecimal("Balance", 60), after.GetPacket("Roth").GetDecimal("Balance", 60));
		Assert.True(conv.GetDecimal("Balance", 84) > 100000m);
		Assert.True(large.GetDecimal("TotalCost") > small.GetDecimal("TotalCost"));
		Assert.NotEqual(small.GetDecimal("TotalBenefit"), large.GetDecimal("TotalBenefit"));
		Assert.NotEqual(other.GetPacket("After").GetPacket("Conversion", 0).GetDecimal("Balance", 84), conv.GetDecimal("Balance", 84));
		Assert.False(large.GetPacket("Before").TestValue("Roth"));
	}

	// "All Available" converts what the plan can release, held within the product's premium
	// limits: 300,000 here, 750,000 at most into COB10 from a 900,000 plan.
	[Theory]
	[InlineData("ALD5", 300000, 300000)]
	[InlineData("COB10", 900000, 750000)]
	public void ConvertAllAvailable(string index, int plan, int amount)
	{
		Packet din = Case(index, 0m, 0, 0);
		din["PlanValue"] = (decimal)plan;
		din["SavingValue"] = 1000000m;
		Packet dout = Roth(din);
		Assert.Equal(0, dout.GetInt32("ErrorCode"));
		Assert.Equal((decimal)amount, dout.GetPacket("After").GetPacket("Conversion", 0).GetDecimal("Amount"));
	}

	// Income from the conversion: none, the amounts asked for, or the income rider the form
	// stores as RiderIndex (1-based in the product's LIBR list) from RiderAge.
	[Fact]
	public void ConvertIncome()
	{
		Packet none = Roth(Case("COB10", 100000m, 0, 0)).GetPacket("After").GetPacket("Conversion", 0);
		Packet din = Case("ALD5", 100000m, 0, 1);
		((Packet)din["Conversion", 0])["Withdrawal", 70] = 5000m;
		Packet amount = Roth(din).GetPacket("After").GetPacket("Conversion", 0);
		din = Case("COB10", 100000m, 0, 2);
		((Packet)din["Conversion", 0])["RiderIndex"] = 1;
		((Packet)din["Conversion", 0])["RiderAge"] = 65;
		Packet rider = Roth(din).GetPacket("After").GetPacket("Conversion", 0);
		Assert.Equal(0m, none.GetDecimal("Income", 70) + none.GetDecimal("Withdrawal", 70));
		Assert.Equal(5000m, amount.GetDecimal("Withdrawal", 70));
		Assert.Equal(0m, amount.GetDecimal("Withdrawal", 71));
		Assert.Equal(0m, rider.GetDecimal("Income", 64));
		Assert.Equal(7159.51m, rider.GetDecimal("Income", 65));
		Assert.True(rider.GetDecimal("Balance", 70) < none.GetDecimal("Balance", 70));
	}

	// The added tax is paid from savings, drawn on the home equity line, or distributed from
	// the plan (then grossed up by the bracket, so it costs more).
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void ConvertTaxPay(int tax_pay)
	{
		Packet dout = Roth(Case("ALD5", 100000m, tax_pay, 0));
		Assert.Equal(0, dout.GetInt32("ErrorCode"));
		Packet before = dout.GetPacket("Before");
		Packet after = dout.GetPacket("After");
		decimal due = after.GetDecimal("AddDue", 60);
		decimal saving = after.GetPacket("Saving").GetDecimal("Strategy", 60);
		decimal loan = after.GetPacket("Home").GetDecimal("TotalLoan", 60);
		decimal plan = after.GetPacket("Plan").GetDecimal("Strategy", 60);
		Assert.Equal(tax_pay == 0 ? due : 0m, saving);
		Assert.Equal(tax_pay == 1 ? due : 0m, loan);
		Assert.Equal(tax_pay == 2 ? due : 0m, plan);
		if (tax_pay == 2)
			Assert.True(due > Roth(Case("ALD5", 100000m, 0, 0)).GetPacket("After").GetDecimal("AddDue", 60));
		Assert.Equal(0m, before.GetPacket("Home").GetDecimal("TotalLoan", 60));
		// The home's credit line has no rate: the draw is repaid, but accrues no interest.
		Assert.Equal(0m, after.GetPacket("Home").GetDecimal("TotalInterest", 61));
	}

	// MatchIncome replaces the asked-for withdrawals by the yearly shortfall of the "After"
	// discretionary income against "Before".
	[Fact]
	public void ConvertMatchIncome()
	{
		Packet din = Case("ALD5", 200000m, 0, 1);
		din["SavingValue"] = 200000m;
		din["MatchIncome"] = true;
		Packet dout = Roth(din);
		Assert.Equal(0, dout.GetInt32("ErrorCode"));
		Packet before = dout.GetPacket("Before");
		Packet after = dout.GetPacket("After");
		Packet conv = after.GetPacket("Conversion", 0);
		decimal total = 0;
		for (int a = 60; a < 85; a++)
		{
			total += conv.GetDecimal("Withdrawal", a);
			if (conv.GetDecimal("Withdrawal", a) > 0)
				Assert.True(after.GetDecimal("Unused", a) >= before.GetDecimal("Unused", a) - 1m);
		}
		Assert.True(total > 0);
	}

	// The conversion errors: 200 more than the plan holds; 300 the added tax cannot be funded,
	// with the largest workable amount, which then works; 400 a later conversion's tax left
	// unfunded after posting.
	[Fact]
	public void ConvertErrors()
	{
		Packet dout = Roth(Case("ALD5", 400000m, 0, 0));
		Assert.Equal(200, dout.GetInt32("ErrorCode"));
		Assert.Contains("($300,000 available)", dout.GetString("ErrorText"));
		Assert.False(dout.TestValue("After"));

		Packet din = Case("ALD5", 250000m, 0, 0);
		din["SavingValue"] = 10000m;
		dout = Roth(din);
		Assert.Equal(300, dout.GetInt32("ErrorCode"));
		Assert.Equal(0, dout.GetInt32("ErrorItem"));
		decimal answer = dout.GetDecimal("ErrorAnswer");
		Assert.True(answer > 0 && answer < 250000m);
		((Packet)din["Conversion", 0])["Amount"] = answer;
		Assert.Equal(0, Roth(din).GetInt32("ErrorCode"));
		((Packet)din["Conversion", 0])["Amount"] = answer + 1000m;
		Assert.Equal(300, Roth(din).GetInt32("ErrorCode"));

		din = Case("ALD5", 100000m, 2, 0);
		din["Conversion", 0] = Conversion("ALD5", 100000m, DateTime.Today.AddYears(1), 2, 0);
		din["Conversion", 1] = Conversion("COB10", 0m, DateTime.Today, 0, 0);
		din["SavingValue"] = 1000000m;
		dout = Roth(din);
		Assert.Equal(400, dout.GetInt32("ErrorCode"));
		Assert.Equal(1, dout.GetInt32("ErrorItem"));

		// A home draw two years on, beside a larger one at 70, is searched in its own year:
		// 60,000 converted then leaves the 60,000 home enough for both.
		din = Case("ALD5", 0m, 1, 0);
		din["HomeValue"] = 60000m;
		din["HomeRate"] = 0m;
		din["HomeCreditRate"] = 10m;
		din["PlanValue"] = 1000000m;
		din["Conversion", 0] = Conversion("ALD5", 180000m, DateTime.Today.AddYears(10), 1, 0);
		din["Conversion", 1] = Conversion("COB10", 60000m, DateTime.Today.AddYears(2), 1, 0);
		Assert.Equal(0, Roth(din).GetInt32("ErrorCode"));
	}
}
