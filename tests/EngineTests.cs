/*
 * Runs the calculation modules by name through BaseCalcLoad from the test assembly's own folder,
 * feeding input Packets and checking the output Packets against hand-worked figures; TextForm,
 * Packet markup, ProdProfile records and Financial are checked directly. Run builds a fresh output
 * Packet for each call, so no results carry from one run to the next. Case and Tax build the
 * inputs that several tests then vary. The Tax1040Calc rows can be traced through that module's
 * 2010 tables, and the RMDCalc rows through its divisor table.
 */
using System;
using System.IO;
using System.Xml;
using Library;
using Xunit;

/// <summary>The calculation engine, run as the form runs it: by name from the built folder.</summary>
public class EngineTests
{
	/// <summary>
	/// Folder of the test assembly, ending in a separator, because modules append file names
	/// straight onto RPath (RMDCalc logs to RPath + "RMDCalc.txt"). CodeBase is a URI, so it is
	/// turned into a local path first.
	/// </summary>
	static readonly string RPath = Path.GetDirectoryName(new Uri(typeof(EngineTests).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar;

	static Packet Run(string lib, Packet person, Packet din, string action)
	{
		Packet dout = new Packet();
		BaseCalcLoad.Invoke(RPath, lib, person, din, dout, action);
		return dout;
	}

	// A single client of 60 expected to live to 90, social security from 66 and a 500,000 IRA at 5%.
	static Packet Case(Packet person)
	{
		// Case writes the ages into the caller's person packet and returns only the input packet,
		// so the caller ends up holding both.
		person["ClientAge"] = 60;
		person["ClientLifeExpAge"] = 90;
		Packet din = new Packet();
		din["HasClientSecurity"] = true;
		din["HasPlan"] = true;
		din["PlanValue"] = 500000m;
		din["PlanRate"] = 5m;
		// Benefits are keyed by age for each year from 60 through 89, and are zero before 66.
		for (int a = 60; a < 90; a++)
			din["ClientSecurityIncome", a] = a < 66 ? 0m : 24000m;
		return din;
	}

	[Fact]
	public void RothCalcValuesWithoutConversions()
	{
		Packet person = new Packet();
		Packet dout = Run("RothCalc", person, Case(person), "Values");
		Packet before = dout.GetPacket("Before");
		Packet after = dout.GetPacket("After");
		Assert.Equal(60, dout.GetInt32("AgeStart"));
		Assert.Equal(90, dout.GetInt32("AgeStop"));
		// Cash example at max(60, 60 + 5): 100,000 on top of no taxable income, 2010 single law.
		Assert.Equal(65, before.GetInt32("CashAge"));
		// 19,091.25 is the 2010 single tax on 90,650, which is 100,000 less the 5,700 standard
		// deduction and one 3,650 exemption: 837.50 + 3,843.75 + 12,100 + 8,250 at 28% (2,310).
		// Because 90,650 falls in the 28% bracket, CashRate is 28 and CashFull is the tax grossed
		// up by 1 − 0.28.
		Assert.Equal(19091.25m, before.GetDecimal("CashTax"));
		Assert.Equal(28m, before.GetDecimal("CashRate"));
		Assert.Equal(Math.Round(19091.25m / 0.72m, 2), Math.Round(before.GetDecimal("CashFull"), 2));
		// Minimum distributions start at 70.
		Packet plan = before.GetPacket("Plan");
		// RMDCalc gives a divisor of 0 below age 70 and 27.4 at 70.
		Assert.Equal(0m, plan.GetDecimal("Minimum", 69));
		Assert.True(plan.GetDecimal("Minimum", 70) > 0m);
		decimal due = 0m;
		for (int a = 60; a < 90; a++)
		{
			due += before.GetDecimal("Due", a);
			XmlDocument table = new XmlDocument();
			table.LoadXml(before.GetString("Table", a));
			// Six tiers, one for each bracket rate in Tax1040Calc, whose amounts must add up to
			// that year's taxable income.
			Assert.Equal(6, table.DocumentElement.ChildNodes.Count);
			decimal sum = 0m;
			foreach (XmlElement tier in table.DocumentElement.ChildNodes)
				sum += decimal.Parse(tier.GetAttribute("Amount"));
			Assert.Equal(before.GetDecimal("Taxable", a), Math.Round(sum, 2));
		}
		Assert.Equal(before.GetDecimal("TotalDue"), due);
		// Without conversions the After ledger is the Before ledger.
		Assert.Equal(before.GetDecimal("TotalDue"), after.GetDecimal("TotalDue"));
		Assert.Equal(before.GetDecimal("TotalBalance"), after.GetDecimal("TotalBalance"));
		Assert.Equal(0m, dout.GetDecimal("TotalCost"));
		Assert.Equal(0m, dout.GetDecimal("TotalBenefit"));
	}

	[Fact]
	public void RothCalcFindWith()
	{
		Packet person = new Packet();
		Packet din = Case(person);
		for (int a = 60; a < 90; a++)
			din["DesiredIncome", a] = 60000m;
		Packet find = Run("RothCalc", person, din, "FindWith").GetPacket("Find");
		Packet plan = find.GetPacket("Plan");
		Assert.Equal(60000m, find.GetDecimal("Shortage", 60));
		// The figure equals (500,000 − 60,000) × 1.05: the first year's 60,000 shortage comes out
		// before the 5% growth.
		Assert.Equal(462000m, plan.GetDecimal("Gross", 60));
		// From 66 on, the 24,000 benefit covers part of the 60,000 wanted.
		Assert.Equal(36000m, find.GetDecimal("Shortage", 66));
		// 27.4 is RMDCalc's divisor for age 70, applied here to the age-69 balance.
		Assert.Equal(Math.Round(plan.GetDecimal("Gross", 69) / 27.4m, 2), find.GetDecimal("Minimum", 70));
		Assert.Equal(36000m - find.GetDecimal("Minimum", 70), find.GetDecimal("Shortage", 70));
		Assert.Equal(36000m, plan.GetDecimal("Withdrawal", 70));
		// Once the plan is spent the shortage stays.
		Assert.Equal(0m, find.GetDecimal("Balance", 89));
		Assert.Equal(36000m, find.GetDecimal("Shortage", 89));
	}

	[Theory]
	[InlineData(0, 20000, 10000, 0, 0, 20000)]       // single, provisional income at the base amount
	[InlineData(0, 26000, 10000, 0, 3000, 29000)]    // single, between the two base amounts
	[InlineData(0, 30000, 10000, 0, 5350, 35350)]    // single, above the second base amount
	[InlineData(1, 30000, 10000, 6000, 3000, 33000)] // joint, between
	[InlineData(1, 50000, 20000, 0, 17000, 67000)]   // joint, capped at 85% of benefits
	public void SSCalcValues(int status, int wages, int client, int spouse, int taxable, int magi)
	{
		// The expected figures follow provisional income, which is wages plus half the benefits.
		// In the second row, 26,000 + 5,000 = 31,000; half of its 6,000 over 25,000 makes 3,000
		// taxable, and MAGI is the wages plus that 3,000.
		Packet din = new Packet();
		din["FilingStatus"] = status;
		din["Wages"] = (decimal)wages;
		din["ClientSSBenefit"] = (decimal)client;
		din["SpouseSSBenefit"] = (decimal)spouse;
		Packet dout = Run("SSCalc", new Packet(), din, "Values");
		Assert.Equal((decimal)taxable, dout.GetDecimal("SSTaxableAmount"));
		Assert.Equal((decimal)magi, dout.GetDecimal("MAGI"));
	}

	static Packet Tax(int year, int status, decimal agi, int exempt, int exempt16, decimal itemized)
	{
		Packet din = new Packet();
		din["TaxYear"] = year;
		din["FilingStatus"] = status;
		din["AdjustedGross"] = agi;
		din["Exemptions"] = exempt;
		din["Exemptions16"] = exempt16;
		// An itemized amount of 0 selects the standard deduction.
		din["DeductStandard"] = itemized == 0m;
		din["DeductItemized"] = itemized;
		// A bump year later than every test year leaves the bracket rates unchanged unless a test
		// overwrites it, as Tax1040QuickTax does.
		din["BumpYear"] = 2100;
		return din;
	}

	[Theory]
	[InlineData(2010, 0, 50000, 1, 0, 0, 0, 0, 40650, 25, 6343.75)]        // single, standard
	[InlineData(2010, 1, 100000, 4, 2, 0, 0, 0, 74000, 25, 8862.50)]       // joint, two children
	[InlineData(2010, 1, 115500, 4, 2, 0, 0, 0, 89500, 25, 13037.50)]      // joint, child credit phased down to 1,700
	[InlineData(2010, 2, 80000, 1, 0, 20000, 0, 0, 56350, 25, 10268.75)]   // separate, itemized
	[InlineData(2010, 3, 30000, 2, 1, 0, 0, 0, 14300, 15, 547.50)]         // head of household, credit
	[InlineData(2010, 0, 8000, 1, 0, 0, 0, 0, 0, 10, 0)]                   // below the deductions
	[InlineData(2012, 0, 50000, 1, 0, 0, 3, 0, 40081, 25, 5968.90)]        // 3% inflation over two years
	[InlineData(2015, 0, 50000, 1, 0, 0, 0, 10, 40650, 27.5, 6978.12)]     // rates up 10% from 2014
	[InlineData(2013, 0, 50000, 1, 0, 0, 0, -10, 40650, 25, 6343.75)]      // before the bump year
	public void Tax1040QuickTax(int year, int status, int agi, int exempt, int exempt16, int itemized, int inflation, int bump, int taxable, decimal bracket, decimal tax)
	{
		// First row traced: 50,000 − 5,700 − 3,650 = 40,650 taxable, then 8,375 at 10% (837.50) +
		// 25,625 at 15% (3,843.75) + 6,650 at 25% (1,662.50) = 6,343.75. In the 2012 row, a factor
		// of 1.03² = 1.0609 gives a 6,047 deduction and a 3,872 exemption, hence 40,081.
		Packet din = Tax(year, status, agi, exempt, exempt16, itemized);
		din["InflationAdj"] = inflation * .01m;
		// With BumpRate 10 from 2014 on, 15% becomes 16.5%, and 25,625 × 16.5% = 4,228.125.
		// Math.Round rounds that half to even, giving 4,228.12, which is how the 2015 row reaches
		// 6,978.12.
		din["BumpRate"] = (decimal)bump;
		din["BumpYear"] = 2014;
		Packet dout = Run("Tax1040Calc", new Packet(), din, "QuickTax");
		Assert.Equal((decimal)taxable, dout.GetDecimal("TaxableIncome"));
		Assert.Equal(bracket, dout.GetDecimal("TaxBracket"));
		Assert.Equal(tax, dout.GetDecimal("Tax"));
		// Six tiers from the lowest bracket, adding up to the taxable income and the gross tax.
		decimal sum = 0m, sum_tax = 0m;
		for (int i = 1; i <= 6; i++)
		{
			sum += TextForm.GetDecimal(dout.GetString("Tier" + i));
			sum_tax += TextForm.GetDecimal(dout.GetString("Tier" + i + "Tax"));
		}
		// TaxOn writes exactly six tiers, so Tier7 never appears.
		Assert.False(dout.TestValue("Tier7"));
		Assert.Equal((decimal)taxable, sum);
		// Tier taxes add up to TaxGross here only because no switch adds tax outside the brackets
		// in these rows.
		Assert.Equal(dout.GetDecimal("TaxGross"), sum_tax);
		Assert.Equal(dout.GetDecimal("TaxGross") - dout.GetDecimal("ChildCredit"), dout.GetDecimal("Tax"));
	}

	[Theory]
	[InlineData("isStock20", 0, 50000, 0, 10000, -500)]    // 20% instead of the 25% bracket
	[InlineData("isHR3200", 1, 600000, 0, 0, 3000)]        // 1% over 350,000, 1.5% over 500,000
	[InlineData("isHR3200", 0, 600000, 0, 0, 4200)]        // single: 80% of the thresholds
	[InlineData("isObama28", 0, 500000, 50000, 0, 3500)]   // deductions worth 35% limited to 28%
	[InlineData("isObama28", 0, 60000, 20000, 0, 0)]       // below 28%: no change
	public void Tax1040Switches(string name, int status, int agi, int itemized, int stock, int delta)
	{
		// With tax year 2010 the inflation factor is a power of 0, which is 1 whatever
		// InflationAdj holds. The same input runs twice, without and then with the switch, and
		// only the change in Tax is checked.
		Packet din = Tax(2010, status, agi, 1, 0, itemized);
		din["StockIncome"] = (decimal)stock;
		decimal off = Run("Tax1040Calc", new Packet(), din, "QuickTax").GetDecimal("Tax");
		// Worked rows: isStock20 moves 10,000 from 25% to 20% (−500). Joint isHR3200 at 600,000 is
		// 1% of 150,000 plus 1.5% of 100,000 (3,000). Single thresholds shrink to 280,000 and
		// 400,000 (1,200 + 3,000). isObama28 at 500,000 saves 35% of 50,000 (17,500) but is
		// allowed only 28% (14,000), adding 3,500.
		din[name] = true;
		Assert.Equal((decimal)delta, Run("Tax1040Calc", new Packet(), din, "QuickTax").GetDecimal("Tax") - off);
	}

	[Theory]
	[InlineData(60, 0)]
	[InlineData(70, 27.4)]
	[InlineData(120, 1.9)]
	public void RMDCalcULTFactor(int age, decimal factor)
	{
		Packet person = new Packet();
		person["ClientAge"] = age;
		// Age 120 is past the table's last age, 115, so the last divisor, 1.9, applies; age 60 is
		// under 70 and gives 0.
		Assert.Equal(factor, Run("RMDCalc", person, new Packet(), "ULTFactor").GetDecimal("RMDFactor"));
	}

	[Fact]
	public void UnknownActionIsLogged()
	{
		string file = RPath + "Debug.txt";
		// Deleted first so the assertion reads only what this run logged, and deleted again
		// afterwards so the file does not stay in the build folder.
		File.Delete(file);
		Packet din = new Packet();
		din["Debug"] = true;
		Packet dout = Run("RothCalc", new Packet(), din, "Nonsense");
		Assert.Equal(file, dout.GetString("Debug"));
		Assert.Contains("Unknown action \"Nonsense\"", File.ReadAllText(file));
		File.Delete(file);
	}

	[Fact]
	public void PacketMarkupRoundTrip()
	{
		Packet inner = new Packet();
		inner["Amount", 3] = 12.5m;
		Packet p = new Packet();
		p.Tag = "In";
		p["AgentEMail"] = "a@b.c";
		p["Born"] = new DateTime(1950, 6, 30);
		p["Notes"] = new byte[] { 1, 2, 255 };
		p["Table"] = "<Table><Tier Amount=\"1\" /></Table>";
		p["Conversion", 1] = inner;
		p["Gone"] = null;
		Packet q = new Packet();
		// q starts with a value the markup lacks. Reading the markup must keep that value, and its
		// string "2015" must read as an integer.
		q["TaxBumpYear"] = "2015";
		q.MarkupIn(p.MarkupOut("Packet"), "Packet");
		Assert.Equal("In", q.Tag);
		// The names are spelled AgentEMail and AgentEmail, so the test expects lookup to ignore
		// case.
		Assert.Equal("a@b.c", q.GetString("AgentEmail"));
		Assert.Equal(new DateTime(1950, 6, 30), q.GetDateTime("Born"));
		Assert.Equal(new byte[] { 1, 2, 255 }, q.GetFile("Notes"));
		Assert.Equal(p.GetString("Table"), q.GetString("Table"));
		// Only index 1 is set, yet the expected array size is 2.
		Assert.Equal(2, q.SizeArray("Conversion"));
		Assert.Equal(12.5m, q.GetPacket("Conversion", 1).GetDecimal("Amount", 3));
		// A value set to null still counts as present after the round trip.
		Assert.True(q.TestValue("Gone"));
		Assert.Equal(2015, q.GetInt32("TaxBumpYear"));
		// Import(x, false) keeps what is there; Import(x) overwrites.
		Packet r = new Packet();
		r["AgentEmail"] = "old";
		r.Import(q, false);
		Assert.Equal("old", r.GetString("AgentEMail"));
		r.Import(q);
		Assert.Equal("a@b.c", r.GetString("AgentEMail"));
		r.DropPacket(q);
		Assert.Empty(r.ListValue());
		Assert.False(r.TestArray("Conversion"));
	}

	[Fact]
	public void ProdProfileRecords()
	{
		ProdProfile profile = new ProdProfile();
		profile.MarkupIn("<Profile><Product Index=\"7\"><Name>Seven</Name><ObjCalc>Calc</ObjCalc>"
			+ "<DateOn Type=\"DateTime\">2009-01-01</DateOn><Company Index=\"3\"><Name>Acme</Name></Company></Product>"
			+ "<Product Index=\"8\"><Name>Eight</Name></Product></Profile>", "Profile");
		Assert.Equal(new[] { "Product(7)", "Product(8)" }, profile.ListRecord(""));
		Assert.Equal("Acme", profile.GetString("Product(7).Company().Name"));
		// The test expects a Company value to read as its Index attribute, 3, and a record's Index
		// to read as 7.
		Assert.Equal("3_7", profile.GetString("Product(7).Company") + "_" + profile.GetString("Product(7).Index"));
		Assert.Equal(new DateTime(2009, 1, 1), profile.GetData("Product(7).DateOn"));
		// Setting Root makes the names that follow relative to that record.
		profile.Root = "Product(7)";
		Assert.Equal("Calc", profile.GetString("ObjCalc"));
		profile.SetData("Root", true);
		Assert.True(profile.GetBoolean("Root"));
		// The calc gets a copy; the copy travels in a Packet and comes back as itself.
		ProdProfile clone = new ProdProfile();
		clone.Import(profile);
		Packet din = new Packet();
		din["Profile"] = clone;
		// The packet holds the profile object itself, not a copy.
		Assert.Same(clone, din["Profile"]);
		// With Root on Product(7), dropping "" removes that record only: Product(8) remains, and
		// the clone filled by Import still has Product(7).
		profile.DropRecord("");
		profile.Root = "";
		Assert.Equal(new[] { "Product(8)" }, profile.ListRecord(""));
		Assert.Equal("Seven", clone.GetString("Product(7).Name"));
		Packet back = new Packet();
		back.MarkupIn(din.MarkupOut("Packet"), "Packet");
		Assert.Equal("Acme", ((ProdProfile)back["Profile"]).GetString("Product(7).Company().Name"));
	}

	[Theory]
	[InlineData("5.00%", 5, "5.00%")]
	[InlineData("$1,234.50", 1234.5, "1,234.50%")]
	[InlineData(" -7.25 % ", -7.25, "-7.25%")]
	[InlineData("", 0, "0.00%")]
	[InlineData("abc", 0, "0.00%")]
	public void TextFormParse(string text, decimal value, string percent)
	{
		// "$", "," and blanks are stripped before parsing, so "" and "abc" fail TryParse and read
		// as 0. SetPercent then shows two decimals.
		Assert.Equal(value, TextForm.GetDecimal(text));
		Assert.Equal(percent, TextForm.SetPercent(TextForm.GetDecimal(text), 2));
	}

	[Fact]
	public void TextFormFormat()
	{
		Assert.Equal("$1,234", TextForm.SetDollar(1234.4m, 0));
		// SetDollar formats the absolute value and puts the sign before "$"; the sign comes from
		// the value rounded to the given decimals.
		Assert.Equal("-$1,234.50", TextForm.SetDollar(-1234.5m, 2));
		Assert.Equal("1,234.5", TextForm.SetReal(1234.5m, 1));
		Assert.Equal("85", TextForm.SetInteger(85));
		Assert.Equal("5", TextForm.GetDecimal("5.00%").ToString());
	}

	[Fact]
	public void FinancialPaymentAndTerm()
	{
		// 100,000 over 120 months at 0.5% a month: 1,110.21 at the end of each month.
		double pmt = Financial.PMT(0, 100000, 0.005, 120, true);
		Assert.Equal(-1110.21, Math.Round(pmt, 2));
		// N applied to that payment must recover the 120 periods; rounding to six places absorbs
		// floating-point error.
		Assert.Equal(120.0, Math.Round(Financial.N(0, 100000, pmt, 0.005, true), 6));
		// With a zero rate the payment is the principal split evenly: 120,000 / 120 = 1,000.
		Assert.Equal(-1000.0, Financial.PMT(0, 120000, 0, 120, true));
	}
}
