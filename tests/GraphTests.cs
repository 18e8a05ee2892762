/*
 * Runs RothCalc once on a fixed case, then loads the RothGraph plug-in by name from the test
 * assembly's folder to draw named graphs over that result. Each test checks a graph's series, its
 * description text, its drawn pixels, its option errors, its layout and its shared scales. Result
 * fills the static person, din and dout packets on its first call, and later tests reuse them. Run
 * depends on that cache, because it passes the cached person and din along with the result to the
 * graph plug-in.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Library;
using Xunit;

/// <summary>The named graphs, drawn as the form and the print draw them: RothGraph by name from the
/// built folder, over a RothCalc "Values" result.</summary>
public class GraphTests
{
	/// <summary>
	/// The built assembly's folder ends in a separator, so plug-in and file names can be appended
	/// directly; CodeBase is a URI, so it goes through Uri to get a local path.
	/// </summary>
	static readonly string RPath = Path.GetDirectoryName(new Uri(typeof(GraphTests).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar;
	/// <summary>
	/// These are filled together by the first Result call; Run and the tests read person and din
	/// only after Result has run.
	/// </summary>
	static Packet person, din, dout;

	// A single client of 60 to live to 90: social security from 66, a 500,000 IRA at 5%, 100,000
	// saved at 3% to pay the tax, and 100,000 of the IRA converted next month into the product the
	// profile names (it has no calculator, so the Roth account earns nothing).
	static void RothCalcInput(out Packet person, out Packet din)
	{
		person = new Packet();
		person["ClientAge"] = 60;
		person["ClientLifeExpAge"] = 90;
		din = new Packet();
		din["DateOfProposal"] = DateTime.Today;
		din["HasClientSecurity"] = true;
		din["HasPlan"] = true;
		din["PlanValue"] = 500000m;
		din["PlanRate"] = 5m;
		din["HasSaving"] = true;
		din["SavingValue"] = 100000m;
		din["SavingRate"] = 3m;
		for (int a = 60; a < 90; a++)
			din["ClientSecurityIncome", a] = a < 66 ? 0m : 24000m;
		ProdProfile profile = new ProdProfile();
		profile.MarkupIn("<Profile><Product Index=\"1\"><Name>Roth</Name></Product></Profile>", "Profile");
		din["Profile"] = profile;
		Packet conversion = new Packet();
		conversion["Date"] = DateTime.Today.AddMonths(1);
		conversion["Amount"] = 100000m;
		conversion["ProductIndex"] = "1";
		din["Conversion", 0] = conversion;
	}

	/// <summary>
	/// The calculation runs once and is cached. The assertion treats an "After" block in the output
	/// as success, and shows ErrorText as the failure message if that block is missing.
	/// </summary>
	static Packet Result()
	{
		if (dout == null)
		{
			RothCalcInput(out person, out din);
			dout = new Packet();
			BaseCalcLoad.Invoke(RPath, "RothCalc", person, din, dout, "Values");
			Assert.True(dout.TestValue("After"), dout.GetString("ErrorText"));
		}
		return dout;
	}

	/// <summary>
	/// Calls Result first, so the calculation has run and the cached person and din are set before
	/// RothGraph is invoked.
	/// </summary>
	static Graph Run(Packet opt)
	{
		Packet result = Result();
		Graph g = new Graph();
		BaseGraphLoad.Invoke(RPath, "RothGraph", person, din, result, opt, g);
		return g;
	}

	/// <summary>
	/// Themes 0 and 1 are accepted; BadOptionsThrow expects theme 2 to be rejected.
	/// </summary>
	static Packet Option(string name, int theme)
	{
		Packet opt = new Packet();
		opt["Graph"] = name;
		opt["Theme"] = theme;
		return opt;
	}

	// Each series shows in its own colour somewhere unless it is too thin to see.
	static void AssertDrawn(Graph g, Bitmap b, int theme)
	{
		// The top-left pixel is taken as background: white for theme 1, the dark blue (0,40,112)
		// for any other theme.
		Assert.Equal(theme == 1 ? Color.White.ToArgb() : Color.FromArgb(0, 40, 112).ToArgb(), b.GetPixel(0, 0).ToArgb());
		double lo = 0, hi = 0;
		g.DataRange(ref lo, ref hi);
		int shown = 0;
		foreach (string t in g.SeriesTitles())
		{
			double big = 0;
			foreach (double v in g.GetValues(t))
				big = Math.Max(big, v);
			// A series is skipped when its largest value is under a twentieth of the data range.
			// For example, with a range of 0 to 200,000, a series that never passes 10,000 is not
			// looked for.
			if (big < (hi - lo) / 20)
				continue;
			int want = g.SeriesColor(t).ToArgb();
			bool seen = false;
			// Every second pixel in both directions is tested, and the scan stops at the first
			// pixel in the series colour.
			for (int y = 0; y < b.Height && !seen; y += 2)
				for (int x = 0; x < b.Width && !seen; x += 2)
					seen = b.GetPixel(x, y).ToArgb() == want;
			Assert.True(seen, t + " is not drawn");
			shown++;
		}
		// At least one series must pass the size check and be found, so a blank bitmap cannot
		// pass.
		Assert.True(shown > 0);
	}

	/// <summary>
	/// Each map entry is "title=key", where key names a per-age value in the chosen side's block; a
	/// leading "+" means the series is the running sum of that key. An empty total means the
	/// description shows the last age's Balance. The lowercase "balanceafter" row expects the name
	/// to match regardless of case.
	/// </summary>
	[Theory]
	[InlineData("IncomeBefore", 0, "Before", "Discretionary Income=Unused,Mortgage Payment=Payment,Investment=Invest,Income Tax=Due", "Total Taxes: ", "TotalDue")]
	[InlineData("IncomeAfter", 1, "After", "Discretionary Income=Unused,Mortgage Payment=Payment,Investment=Invest,Income Tax=Due,Taxable Conversion=AddGross,Conversion Cost=AddDue", "Total Cash Flow: ", "TotalGross")]
	[InlineData("UnusedBefore", 1, "Before", "Discretionary Income=Unused,Total Discretionary Income=+Unused", "Total Discretionary Income: ", "TotalUnused")]
	[InlineData("UnusedAfter", 1, "After", "Discretionary Income=Unused,Total Discretionary Income=+Unused", "Total Discretionary Income: ", "TotalUnused")]
	[InlineData("BalanceBefore", 0, "Before", "Asset Balance=Balance,Tax on Death or Surrender=Surrender", "Ending Balance:  ", "")]
	[InlineData("balanceafter", 1, "After", "Asset Balance=Balance,Tax on Death or Surrender=Surrender", "Ending Balance:  ", "")]
	public void AgeGraphsCarryTheResult(string name, int theme, string side, string map, string text, string total)
	{
		// Result is called before dout is read here, so the cache is filled even when this test
		// runs first.
		Packet block = Result().GetPacket(side);
		int start = dout.GetInt32("AgeStart"), stop = dout.GetInt32("AgeStop");
		Graph g = Run(Option(name, theme));
		Assert.Equal(map.Split(',').Length, g.SeriesTitles().Length);
		foreach (string pair in map.Split(','))
		{
			string[] kv = pair.Split('=');
			double[] values = g.GetValues(kv[0]);
			// There is one value per age, from AgeStart up to but not including AgeStop.
			Assert.Equal(stop - start, values.Length);
			double sum = 0;
			for (int a = start; a < stop; ++a)
			{
				// With "+Unused" and Unused of 100 then 150, the expected values are 100 then 250;
				// a plain key replaces sum at each age. The comparison uses 6 decimal places.
				sum = kv[1].StartsWith("+") ? sum + block.GetDouble(kv[1].Substring(1), a) : block.GetDouble(kv[1], a);
				Assert.Equal(sum, values[a - start], 6);
			}
		}
		// The expected figure is the last age's Balance (stop - 1) when total is empty, and the
		// named scalar otherwise.
		decimal figure = total == "" ? block.GetDecimal("Balance", stop - 1) : block.GetDecimal(total);
		Assert.Contains(text + TextForm.SetDollar(figure, 0), g.Description);
		Bitmap b = g.Draw(512, 384);
		AssertDrawn(g, b, theme);
		// The IncomeAfter picture is written to the temp folder; nothing in the test reads it
		// back.
		if (name == "IncomeAfter")
			b.Save(Path.Combine(Path.GetTempPath(), "IncomeAfter.png"));
	}

	/// <summary>
	/// A non-negative offset picks age AgeStart + offset and sends it as the first "Age" option. A
	/// negative offset sends no age and uses the block's CashAge instead.
	/// </summary>
	[Theory]
	[InlineData("TaxBefore", 0, "Before", 10)]
	[InlineData("TaxAfter", 0, "After", 0)]
	[InlineData("TaxTraditional", 1, "Before", -1)]
	[InlineData("TaxRoth", 1, "Before", -1)]
	public void TaxGraphsCarryTheTiers(string name, int theme, string side, int offset)
	{
		Packet block = Result().GetPacket(side);
		Packet opt = Option(name, theme);
		int age = offset < 0 ? block.GetInt32("CashAge") : dout.GetInt32("AgeStart") + offset;
		if (offset >= 0)
			opt["Age", 0] = age;
		Graph g = Run(opt);
		// TaxTraditional reads the single CashTable; the other graphs read the per-age Table at
		// the chosen age.
		string table = name == "TaxTraditional" ? block.GetString("CashTable") : block.GetString("Table", age);
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(table);
		// Only Tier elements that carry a Rate count; each becomes a series titled by its rate as
		// a percent with one decimal.
		XmlNodeList tiers = doc.SelectNodes("/Table/Tier[@Rate]");
		Assert.True(tiers.Count > 0);
		Assert.Equal(tiers.Count, g.SeriesTitles().Length);
		foreach (XmlElement tier in tiers)
		{
			string title = TextForm.SetPercent(Convert.ToDecimal(tier.GetAttribute("Rate")), 1);
			// A tier without an Amount is expected at 0. The series is indexed by the age itself,
			// not by age minus AgeStart.
			decimal amount = tier.HasAttribute("Amount") ? Convert.ToDecimal(tier.GetAttribute("Amount")) : 0;
			Assert.Equal((double)amount, g.GetValues(title)[age], 6);
		}
		// TaxAfter adds the conversion's AddDue to Due for that age, and TaxTraditional uses
		// CashDue.
		decimal due = name == "TaxTraditional" ? block.GetDecimal("CashDue") : block.GetDecimal("Due", age) + (name == "TaxAfter" ? block.GetDecimal("AddDue", age) : 0);
		Assert.Equal("Taxes Payable:  " + TextForm.SetDollar(due, 0), g.Description);
		// FileOut's image is read back and must be 512 by 384, then the temp file is removed.
		string file = Path.GetTempFileName();
		g.FileOut(file);
		using (Bitmap b = new Bitmap(file))
		{
			Assert.Equal(new Size(512, 384), b.Size);
			AssertDrawn(g, b, theme);
		}
		File.Delete(file);
	}

	[Theory]
	[InlineData("", 0, 0, "Invalid \"Graph\"")]
	[InlineData("TaxBefore", 2, 0, "Invalid \"Theme\"")]
	[InlineData("TaxBefore", 0, 2, "Multiple age graph not supported.")]
	public void BadOptionsThrow(string name, int theme, int ages, string message)
	{
		Packet opt = Option(name, theme);
		// When ages is 2, the option gets two Age entries, and that is what the "Multiple age"
		// message rejects.
		for (int i = 0; i < ages; ++i)
			opt["Age", i] = Result().GetInt32("AgeStart") + i;
		// Assert.Throws requires the exact Exception type, not a subclass.
		Exception x = Assert.Throws<Exception>(() => Run(opt));
		Assert.Equal(message, x.Message);
	}

	[Fact]
	public void UnknownNameDrawsAnEmptyGraph()
	{
		// A name outside the known graphs gives an empty graph with no error, and Draw must still
		// succeed on it.
		Graph g = Run(Option("Graph0Tag", 0));
		Assert.Empty(g.SeriesTitles());
		Assert.Equal("", g.Description);
		g.Draw(320, 240).Dispose();
	}

	[Fact]
	public void LayoutAndTagSurviveTheGraph()
	{
		Packet opt = Option("IncomeBefore", 1);
		// The Layout string and a Tag set before the plug-in runs must both come through
		// unchanged.
		opt["Layout"] = "ViewX=0;ViewY=2;TitleX=0.4;TitleY=0.08;LegendX=0.2;LegendY=0.15";
		Packet result = Result();
		Graph g = new Graph();
		g.Tag = "IncomeBefore";
		BaseGraphLoad.Invoke(RPath, "RothGraph", person, din, result, opt, g);
		Assert.Equal(opt.GetString("Layout"), g.Layout);
		Assert.Equal("IncomeBefore", g.Tag);
	}

	[Fact]
	public void PairsShareOneScale()
	{
		Graph before = Run(Option("IncomeBefore", 0)), after = Run(Option("IncomeAfter", 0));
		double lo = 0, hi = 0;
		after.DataRange(ref lo, ref hi);
		// SyncRow must give both graphs the same ScaleHigh, at least as high as the after graph's
		// data.
		GraphUtil.SyncRow(before, after);
		Assert.Equal(after.ScaleHigh, before.ScaleHigh);
		Assert.True(before.ScaleHigh >= hi);

		Packet opt = Option("TaxBefore", 0);
		opt["Age", 0] = Result().GetInt32("AgeStart");
		before = Run(opt);
		opt["Graph"] = "TaxAfter";
		after = Run(opt);
		// SyncScale must raise both graphs to the larger of their two ScaleHigh values.
		double top = Math.Max(before.ScaleHigh, after.ScaleHigh);
		GraphUtil.SyncScale(before, after);
		Assert.Equal(top, before.ScaleHigh);
		Assert.Equal(top, after.ScaleHigh);
	}
}
