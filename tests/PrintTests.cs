using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using Library;
using Xunit;

/// <summary>The printed proposal: RothPrint run by name from the built folder on a RothCalc result,
/// as the form's preview runs it, and the Template and Canvas rules it rests on.</summary>
public class PrintTests
{
	static readonly string RPath = Path.GetDirectoryName(new Uri(typeof(PrintTests).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar;

	static ProdProfile Profile()
	{
		ProdProfile profile = new ProdProfile();
		ResFileDir dir = new ResFile().GetDir(RPath + "Generic.NETRes");
		foreach (ResFileDirEntry e in dir.Directory)
			if (e.Name.ToUpper().StartsWith("_"))
				profile.MarkupIn(new ResLoad().LoadString(RPath + "Generic.NETRes|" + e.Name), "Profile");
		return profile;
	}

	// A married couple of 60 and 58 with a 300,000 plan, 100,000 of savings, social security, a
	// home, and one 100,000 conversion into an annuity today; the person and conversion keys the form writes.
	static Packet[] Case()
	{
		Packet person = new Packet();
		person["ClientName"] = "Walter Brook";
		person["ClientNameFirst"] = "Walter";
		person["ClientNameLast"] = "Brook";
		person["AgentNameFirst"] = "Ada";
		person["AgentNameLast"] = "Fairweather";
		person["ClientAge"] = 60;
		person["ClientLifeExpAge"] = 90;
		person["ClientStateCode"] = "NM";
		person["AgentName"] = "Ada Fairweather";
		person["AgentPhone"] = "505-555-0142";
		person["AgentEMail"] = "ada@fairweather.test";
		Packet din = new Packet();
		din["Version"] = "3";
		din["DateOfProposal"] = DateTime.Today;
		din["HasSpouse"] = true;
		din["SpouseName"] = "Vera Brook";
		din["SpouseNameFirst"] = "Vera";
		din["SpouseNameLast"] = "Brook";
		din["SpouseAge"] = 58;
		din["SpouseSex"] = 1;
		din["TaxStatus"] = 1;
		din["HasClientSecurity"] = true;
		for (int a = 60; a < 100; a++)
			din["ClientSecurityIncome", a] = a < 66 ? 0m : 24000m;
		din["HasPlan"] = true;
		din["PlanValue"] = 300000m;
		din["PlanRate"] = 5m;
		din["HasSaving"] = true;
		din["SavingValue"] = 100000m;
		din["SavingRate"] = 3m;
		din["HomeValue"] = 400000m;
		din["HomeRate"] = 3m;
		ProdProfile profile = Profile();
		Packet c = new Packet();
		c["Description"] = "Roth annuity";
		c["Amount"] = 100000m;
		c["Date"] = DateTime.Today;
		c["ProductIndex"] = "COB10";
		c["NameCompany"] = profile.GetString("Product(COB10).Company().Name");
		c["NameProduct"] = profile.GetString("Product(COB10).Name");
		c["ProductClass"] = profile.GetString("Product(COB10).Class");
		c["PremiumBonus"] = TextForm.GetDecimal(profile.GetString("Product(COB10).BonusPremium"));
		c["TaxPay"] = 0;
		c["Income"] = 0;
		din["Conversion", 0] = c;
		din["Profile"] = profile;
		Packet dout = new Packet();
		BaseCalcLoad.Invoke(RPath, "RothCalc", person, din, dout, "Values");
		Assert.Equal(string.Empty, dout.GetString("ErrorText"));
		return new Packet[] { person, din, dout };
	}

	static Canvas Print(Packet[] data, params string[] pages)
	{
		Packet option = new Packet();
		foreach (string page in pages)
			option[page] = 1;
		Canvas c = new Canvas();
		c.Reset(string.Empty);
		BasePrintLoad.Invoke(RPath, "RothPrint", data[0], data[1], data[2], option, c);
		return c;
	}

	static string Text(Canvas c)
	{
		string s = string.Empty;
		for (int p = 1; p <= c.PageTotal; p++)
			s += c.PageText(p).Replace("\n", " ");
		return s;
	}

	// Pixels in strong colour: what the graphs paint and the headings' dark blue is not.
	static int Colour(Image page)
	{
		Bitmap b = (Bitmap)page;
		int n = 0;
		for (int y = 0; y < b.Height; y++)
			for (int x = 0; x < b.Width; x++)
			{
				Color c = b.GetPixel(x, y);
				if (Math.Max(c.R, Math.Max(c.G, c.B)) - Math.Min(c.R, Math.Min(c.G, c.B)) > 120)
					n++;
			}
		return n;
	}

	[Theory]
	[InlineData("PageCover", "Roth Conversion Proposal", "ada@fairweather.test", false)]
	[InlineData("PageDisclosure", "Important Information", "Ada Fairweather", false)]
	[InlineData("PageReport", "Summary of the Proposal", "TotalDue", true)]
	[InlineData("PageLedger", "Comparison Ledger", "Balance", true)]
	[InlineData("PageDetail", "Conversion 1: Roth annuity", "NewDue", true)]
	public void EachPageOption(string page, string heading, string figure, bool graphs)
	{
		Packet[] data = Case();
		Canvas c = Print(data, page);
		string text = Text(c);
		Assert.Contains(heading, text);
		Assert.Contains("Walter Brook", text);
		Assert.Contains("Ada Fairweather", text);
		Packet after = data[2].GetPacket("After");
		Packet conversion = after.GetPacket("Conversion", 0);
		// A figure of the case as the page prints it.
		if (figure == "TotalDue")
			Assert.Contains(TextForm.SetDollar(after.GetDecimal("TotalDue"), 0), text);
		else if (figure == "Balance")
			Assert.Contains(TextForm.SetReal(after.GetDecimal("Balance", 70), 0), text);
		else if (figure == "NewDue")
			Assert.Contains(TextForm.SetReal(conversion.GetDecimal("NewDue", 60), 0), text);
		else
			Assert.Contains(figure, text);
		if (page == "PageCover")
			Assert.DoesNotContain("Page 1 of", text);
		else
			Assert.Contains("Page 1 of", text);
		c.DrawResolution = 24;
		int colour = 0;
		for (int p = 1; p <= c.PageTotal; p++)
			colour += Colour(c.Draw(p));
		Assert.Equal(graphs, colour > 100);
	}

	// The case has no birth dates; with Report the last section the footers are laid with the
	// paragraph settings the template ended with put back.
	[Fact]
	public void ReportLastWithoutBirthDates()
	{
		Canvas c = Print(Case(), "PageReport");
		Assert.DoesNotContain("0001", Text(c));
		Assert.Equal(0, c.IndentLeft);
	}

	// A cash example with a zero amount: the Report prints its tax as 0% of the cash.
	[Fact]
	public void ReportWithZeroCashAmount()
	{
		Packet[] data = Case();
		Packet before = data[2].GetPacket("Before");
		before["CashAmount"] = 0m;
		string text = Text(Print(data, "PageReport"));
		Assert.Contains(TextForm.SetDollar(before.GetDecimal("CashFull"), 0) + " in taxes, " + TextForm.SetPercent(0m, 0) + " of the cash", text);
	}

	[Fact]
	public void NoPageIsAnError()
	{
		Exception e = Assert.Throws<Exception>(() => Print(Case()));
		Assert.StartsWith("Empty output", e.Message);
	}

	[Fact]
	public void ExportToPDF()
	{
		Canvas c = Print(Case(), "PageCover", "PageDisclosure", "PageReport", "PageLedger", "PageDetail");
		string file = Path.GetTempFileName();
		c.ExportToPDF(file);
		int pages = PdfSharp.Pdf.IO.PdfReader.Open(file, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount;
		File.Delete(file);
		Assert.Equal(c.PageTotal, pages);
	}

	class ToBitmap : PrintController
	{
		public ArrayList Pages = new ArrayList();

		public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
		{
			Bitmap b = new Bitmap(1100, 1100);
			Pages.Add(b);
			Graphics g = Graphics.FromImage(b);
			g.Clear(Color.White);
			return g;
		}

		public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
		{
			e.Graphics.Dispose();
		}
	}

	// The form's Print button: a canvas for the chosen printer, its status, the preview's pages.
	[Fact]
	public void PrintDrawsEveryPage()
	{
		Canvas screen = Print(Case(), "PageReport", "PageDetail");
		string[] printers = new Canvas().Printers;
		Assert.True(printers != null && printers.Length > 0, "no printer: .ci/run sets up a CUPS queue");
		Canvas c = new Canvas();
		c.Reset("No such printer");
		Assert.True(c.Status());
		c.Reset(printers[0]);
		Assert.False(c.Status());
		c.Import(screen);
		ToBitmap controller = new ToBitmap();
		c.Controller = controller;
		c.Print("Roth Conversion");
		Assert.Equal(screen.PageTotal, controller.Pages.Count);
		foreach (Bitmap b in controller.Pages)
		{
			bool ink = false;
			for (int y = 0; y < b.Height && !ink; y += 3)
				for (int x = 0; x < b.Width && !ink; x += 3)
					ink = b.GetPixel(x, y).R < 128;
			Assert.True(ink);
		}
	}

	static Canvas Lay(string rtf, Action<Template> fill)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "{\\rtf1\\ansi{\\fonttbl{\\f0 Arial;}}{\\*\\comment VNum=7}" + rtf + "}");
		Template t = new Template();
		Assert.Equal("7", t.FileRead(file).Comments.GetString("VNum"));
		File.Delete(file);
		fill(t);
		Canvas c = new Canvas();
		c.PageNumber = c.PageTotal + 1;
		t.ToCanvas(c);
		return c;
	}

	// Tokens: the longest first, deferred to DoSub, unset ones vanish; sections by the tokens
	// set; tables with row numbers and a nested table per row.
	[Fact]
	public void TemplateFillsTokensSectionsAndTables()
	{
		Canvas c = Lay("$CAge/$CAgeDeath/$Unset/$Cost\\par "
			+ "$#if on A $#if off B $#else C$#endif $#else D$#endif\\par "
			+ "$#table Outer $#entry [~0:~1 ~2] &#table Inner~0 &#entry <^1,^2> &#endentry &#endtable\\par $#endentry $#endtable"
			+ "$#table Out $#entry <~1>$#endentry $#endtable", t =>
		{
			t.TableEntry("z");
			t.DoTable("Out");
			t.TableClear();
			t.SubToken("$CAge", "60");
			t.SubToken("$CAgeDeath", "90");
			t.SubToken("$Cost", "$1,000");
			t.SubToken("on", string.Empty);
			t.TableEntry("x~$CAge");
			t.TableEntry("y");
			t.DoTable("Outer");
			t.TableStart = "&#table";
			t.TableStop = "&#endtable";
			t.EntryStart = "&#entry";
			t.EntryStop = "&#endentry";
			t.ItemNumber = '^';
			t.TableClear();
			t.TableEntry("a~b");
			t.TableEntry(string.Empty);
			t.DoTable("Inner1");
			t.TableClear();
			t.TableEntry("c~d");
			t.DoTable("Inner2");
			t.DoLogic();
			t.DoSub();
		});
		string text = c.PageText(1).Replace("\n", " ");
		Assert.Equal("60/90//$1,000 A C [1:x 60] <a,b> <,> [2:y ] <c,d> <z> ", text);
	}

	// An inline image whose path needs escaping; a trailing page break leaves an empty page that
	// DoPrint's loop deletes, and the loop ends when no page is left.
	[Fact]
	public void CanvasImagesAndEmptyPages()
	{
		string dir = Path.Combine(Path.GetTempPath(), "print,{" + Guid.NewGuid().ToString("N") + "}");
		Directory.CreateDirectory(dir);
		string image = Path.Combine(dir, "a.tmp");
		new Bitmap(4, 3).Save(image, System.Drawing.Imaging.ImageFormat.Bmp);
		Canvas c = Lay("\\{Image,720,720,400,300," + CanvasEscape.Out(image).Replace("\\", "\\\\") + ",false\\}\\par\\page", t => { });
		Directory.Delete(dir, true);
		Assert.Equal(2, c.PageTotal);
		Assert.Equal(1, c.GetPageForm(1));
		Assert.Equal(0, c.GetPageForm(2));
		while (c.GetPageForm(c.PageTotal) == 0)
			c.Delete(c.PageTotal);
		Assert.Equal(1, c.PageTotal);
		c.Delete(1);
		Assert.Equal(-1, c.GetPageForm(c.PageTotal));
	}
}
