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
}
