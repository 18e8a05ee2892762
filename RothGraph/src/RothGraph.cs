/*
 * Draws one of ten Roth-conversion charts on a shared Graph, chosen by the "Graph" option. DoGraph
 * reads a Before or After result packet from DataOut for each age from AgeStart to AgeStop-1 and
 * plots it as series over age. The four tax-bracket charts instead plot a single age as one
 * stacked column. For these, PullTaxLegend and MakeTaxLegend first create one series per tier
 * rate, and MakeTaxColumn then fills those same series from the tier XML. The static GraphLookups
 * table maps chart names to cases and is built on the first DoGraph call, then shared by every
 * instance.
 */
using System;
using System.Collections;
using System.Xml;
using Library;

namespace RothGraph
{
/// <summary>
/// Plots conversion results for one person; the fields hold the age range read from DataOut on each
/// DoGraph call.
/// </summary>
public class RothGraph : BaseGraph
{
	/// <summary>
	/// First age plotted, taken from DataOut "AgeStart" and treated as the age in the proposal's
	/// year.
	/// </summary>
	private int AgeStart;
	/// <summary>
	/// Exclusive end of the age range, so the last plotted age is AgeStop-1.
	/// </summary>
	private int AgeStop;

	public RothGraph() : base()
	{
		// Copies the assembly description and RPath into the base-class fields.
		AssemblyInfo assembly = new AssemblyInfo();
		VNum = assembly.Version.ToString();
		Comment = assembly.Description;
		RPath = assembly.RPath;
		VNum = "2";
	}

	/// <summary>
	/// Fills TheGraph from the packets and sets its title and Description text; it throws on a
	/// blank graph name, an unknown theme or malformed tier XML.
	/// </summary>
	public override void DoGraph(Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Graph TheGraph)
	{
		// Built only once and then reused, because the table is static and shared by all RothGraph
		// instances.
		if(GraphLookups.SeriesCodes == null)
		{
			// Each key is an upper-case chart name, and its value selects the matching case in the
			// switch below.
			Hashtable h = new Hashtable(20, 0.5f);
			h.Add("INCOMEBEFORE", 0);
			h.Add("INCOMEAFTER", 1);
			h.Add("UNUSEDBEFORE", 2);
			h.Add("UNUSEDAFTER", 3);
			h.Add("BALANCEBEFORE", 4);
			h.Add("BALANCEAFTER", 5);
			h.Add("TAXBEFORE", 6);
			h.Add("TAXAFTER", 7);
			h.Add("TAXTRADITIONAL", 8);
			h.Add("TAXROTH", 9);
			GraphLookups.SeriesCodes = h;
		}

		// Clears any earlier series before this chart's layout and data are applied.
		TheGraph.Reset();
		TheGraph.ViewX = 4;
		TheGraph.ViewY = 0;
		TheGraph.TitleX = 0.5F;
		TheGraph.TitleY = 0.1F;
		TheGraph.LegendX = 0.15F;
		TheGraph.LegendY = 0.135F;

		int Theme = 0;

		// The name is trimmed here and upper-cased before the lookup, so " balanceafter " selects
		// case 5.
		string NameOfGraph = DataOption.GetString("Graph").Trim();
		if(NameOfGraph.Length <= 0)
		{
			throw new Exception("Invalid \"Graph\"");
		}
		if(DataOption.TestValue("Layout"))
		{
			TheGraph.Layout = DataOption.GetString("Layout");
		}

		Theme = DataOption.GetInt32("Theme");

		// Only themes 0 and 1 are accepted, and both set the same base color; theme 1 also applies
		// a white-to-grey backdrop and black text.
		switch(Theme)
		{
			case(0):
			{
				TheGraph.ColorOfBase = System.Drawing.Color.FromArgb(112, 255, 255);
				break;
			}
			case(1):
			{
				TheGraph.ColorOfMask = System.Drawing.Color.FromArgb(255, 255, 255);
				TheGraph.BackdropFade(System.Drawing.Color.White, System.Drawing.Color.FromArgb(232, 232, 232));
				TheGraph.ColorOfLabel = System.Drawing.Color.Black;
				TheGraph.ColorOfLegend = System.Drawing.Color.Black;
				TheGraph.ColorOfTitle = System.Drawing.Color.Black;
				TheGraph.ColorOfBase = System.Drawing.Color.FromArgb(112, 255, 255);
				break;
			}
			default:
			{
				throw new Exception("Invalid \"Theme\"");
			}
		}

		// Stays null if the name is not in the table, because then no case runs.
		string[] header = new string[1];
		AgeStart = DataOut.GetInt32("AgeStart");
		AgeStop = DataOut.GetInt32("AgeStop");
		string descrip = "";
		// The proposal year is treated as the year at AgeStart, so YearAt = year + (AgeAt -
		// AgeStart). For example, 2008 with AgeStart 60 and AgeAt 63 gives 2011.
		int year = DataIn.GetDateTime("DateOfProposal").Year;

		string upper_case = NameOfGraph.ToUpper();
		// Hashtable returns null for a missing key, so an unknown name adds no series and leaves
		// the description empty instead of throwing.
		if(GraphLookups.SeriesCodes[upper_case] != null)
		{
			switch((int)GraphLookups.SeriesCodes[upper_case])
			{
				case 0:
				{
					header[0] = "Before Conversion";
					Packet data_block = DataOut.GetPacket("Before");
					// Each series spans AgeStart to AgeStop-1 inclusive, matching the loop below.
					// For example, ages 60 to 90 give 30 points from 60 to 89.
					TheGraph.DataAdd("Discretionary Income", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(96, 96, 255), 1, Graph.OptionAreaPlateau | Graph.OptionMaskMinus);
					TheGraph.DataAdd("Mortgage Payment", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(96, 160, 255), 1, Graph.OptionAreaPlateau | Graph.OptionStack);
					TheGraph.DataAdd("Investment", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(192, 96, 224), 1, Graph.OptionAreaPlateau | Graph.OptionStack);
					TheGraph.DataAdd("Income Tax", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(255, 96, 96), 1, Graph.OptionAreaPlateau | Graph.OptionStack);
					// Fills the four series with yearly values from the Before packet, one point
					// per age.
					for(int i = AgeStart; i < AgeStop; ++i)
					{
						double due = data_block.GetDouble("Due", i);
						double inv = data_block.GetDouble("Invest", i);
						double pay = data_block.GetDouble("Payment", i);
						double unused = data_block.GetDouble("Unused", i);
						TheGraph.SetValue("Discretionary Income", i, unused);
						TheGraph.SetValue("Mortgage Payment", i, pay);
						TheGraph.SetValue("Investment", i, inv);
						TheGraph.SetValue("Income Tax", i, due);
					}
					TheGraph.AutoColumn();
					TheGraph.AutoRow();
					// The summary text uses the packet's precomputed totals, not sums of the
					// plotted points.
					descrip = ("" +
						descrip +
						"Total Cash Flow: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalGross"), 0) +
						"\r\nTotal Taxes: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalDue"), 0) +
						"\r\nTotal Investment: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalInvest"), 0) +
						"\r\nTotal Mortgage Payments: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalPayment"), 0) +
						"\r\nTotal Discretionary Income: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalUnused"), 0) +
						"\r\nRemaining Assets: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalBalance"), 0)
						);
					break;
				}
				case 1:
				{
					header[0] = "After Conversion";
					Packet data_block = DataOut.GetPacket("After");
					// Uses the same four series and colors as case 0 so the two charts match, then
					// adds two series for the conversion itself.
					TheGraph.DataAdd("Discretionary Income", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(96, 96, 255), 1, Graph.OptionAreaPlateau | Graph.OptionMaskMinus);
					TheGraph.DataAdd("Mortgage Payment", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(96, 160, 255), 1, Graph.OptionAreaPlateau | Graph.OptionStack);
					TheGraph.DataAdd("Investment", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(192, 96, 224), 1, Graph.OptionAreaPlateau | Graph.OptionStack);
					TheGraph.DataAdd("Income Tax", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(255, 96, 96), 1, Graph.OptionAreaPlateau | Graph.OptionStack);
					TheGraph.DataAdd("Taxable Conversion", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(96, 255, 96), 1, Graph.OptionAreaPlateau | Graph.OptionStack);
					TheGraph.DataAdd("Conversion Cost", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(255, 255, 96), 1, Graph.OptionAreaPlateau | Graph.OptionStack);
					for(int i = AgeStart; i < AgeStop; ++i)
					{
						double add_due = data_block.GetDouble("AddDue", i);
						double add_gross = data_block.GetDouble("AddGross", i);
						double due = data_block.GetDouble("Due", i);
						double inv = data_block.GetDouble("Invest", i);
						double pay = data_block.GetDouble("Payment", i);
						double unused = data_block.GetDouble("Unused", i);
						TheGraph.SetValue("Discretionary Income", i, unused);
						TheGraph.SetValue("Mortgage Payment", i, pay);
						TheGraph.SetValue("Investment", i, inv);
						TheGraph.SetValue("Income Tax", i, due);
						TheGraph.SetValue("Taxable Conversion", i, add_gross);
						TheGraph.SetValue("Conversion Cost", i, add_due);
					}
					TheGraph.AutoColumn();
					TheGraph.AutoRow();
					descrip = ("" +
						descrip +
						"Total Cash Flow: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalGross"), 0) +
						"\r\nTotal Taxes: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalDue"), 0) +
						"\r\nTotal Investment: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalInvest"), 0) +
						"\r\nTotal Mortgage Payments: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalPayment"), 0) +
						"\r\nTotal Discretionary Income: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalUnused"), 0) +
						"\r\nRemaining Assets: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalBalance"), 0)
						);
					break;
				}
				case 2:
				{
					header[0] = "Before Conversion";
					Packet data_block = DataOut.GetPacket("Before");
					TheGraph.DataAdd("Discretionary Income", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(96, 96, 255), 1);
					TheGraph.DataAdd("Total Discretionary Income", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(96, 255, 96), 1);
					// Running total of the yearly discretionary income. For example, yearly values
					// of 1000 and 1500 plot totals of 1000 and 2500.
					double accum = 0;
					for(int i = AgeStart; i < AgeStop; ++i)
					{
						data_block.GetDouble("Due", i);
						double unused = data_block.GetDouble("Unused", i);
						accum += unused;
						TheGraph.SetValue("Discretionary Income", i, unused);
						TheGraph.SetValue("Total Discretionary Income", i, accum);
					}
					TheGraph.AutoColumn();
					TheGraph.AutoRow();
					descrip = ("" +
						descrip +
						"Total Discretionary Income: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalUnused"), 0));
					break;
				}
				case 3:
				{
					header[0] = "After Conversion";
					Packet data_block = DataOut.GetPacket("After");
					TheGraph.DataAdd("Discretionary Income", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(96, 96, 255), 1);
					TheGraph.DataAdd("Total Discretionary Income", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(96, 255, 96), 1);
					double accum = 0;
					for(int i = AgeStart; i < AgeStop; ++i)
					{
						data_block.GetDouble("Due", i);
						double unused = data_block.GetDouble("Unused", i);
						accum += unused;
						TheGraph.SetValue("Discretionary Income", i, unused);
						TheGraph.SetValue("Total Discretionary Income", i, accum);
					}
					TheGraph.AutoColumn();
					TheGraph.AutoRow();
					descrip = ("" +
						descrip +
						"Total Discretionary Income: " +
						TextForm.SetDollar(data_block.GetDecimal("TotalUnused"), 0)
						);
					break;
				}
				case 4:
				{
					header[0] = "Before Conversion";
					Packet data_block = DataOut.GetPacket("Before");
					// Only the surrender tax is created with OptionStack, while the balance series
					// is created without it.
					TheGraph.DataAdd("Asset Balance", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(96, 255, 96), 1);
					TheGraph.DataAdd("Tax on Death or Surrender", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(255, 96, 96), 1, Graph.OptionStack);
					for(int i = AgeStart; i < AgeStop; ++i)
					{
						double balance = data_block.GetDouble("Balance", i);
						double surrender = data_block.GetDouble("Surrender", i);
						TheGraph.SetValue("Asset Balance", i, balance);
						TheGraph.SetValue("Tax on Death or Surrender", i, surrender);
					}
					TheGraph.AutoColumn();
					TheGraph.AutoRow();
					// The ending balance is read at AgeStop-1, the last age plotted.
					descrip = ("" +
						descrip +
						"Ending Balance:  " +
						TextForm.SetDollar(data_block.GetDecimal("Balance", AgeStop-1), 0)
						);
					break;
				}
				case 5:
				{
					header[0] = "After Conversion";
					Packet data_block = DataOut.GetPacket("After");
					TheGraph.DataAdd("Asset Balance", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(96, 255, 96), 1);
					TheGraph.DataAdd("Tax on Death or Surrender", AgeStart, AgeStop-1, System.Drawing.Color.FromArgb(255, 96, 96), 1, Graph.OptionStack);
					for(int i = AgeStart; i < AgeStop; ++i)
					{
						double balance = data_block.GetDouble("Balance", i);
						double surrender = data_block.GetDouble("Surrender", i);
						TheGraph.SetValue("Asset Balance", i, balance);
						TheGraph.SetValue("Tax on Death or Surrender", i, surrender);
					}
					TheGraph.AutoColumn();
					TheGraph.AutoRow();
					descrip = ("" +
						descrip +
						"Ending Balance:  " +
						TextForm.SetDollar(data_block.GetDecimal("Balance", AgeStop-1), 0)
						);
					break;
				}
				case 6:
				{
					header[0] = "Before Conversion";
					Packet data_block = DataOut.GetPacket("Before");
					// The age comes from the option "Age" array and falls back to AgeStart when
					// none is given.
					int AgeAt = PullTaxColumn(DataOption, AgeStart);
					int YearAt = (year + (AgeAt - AgeStart));
					// The column's tiers and the tax payable are both read at the same age from
					// the Before packet.
					decimal due_at = data_block.GetDecimal("Due", AgeAt);
					string table_at = data_block.GetString("Table", AgeAt);
					// The legend must be built before the column, because MakeTaxColumn sets
					// values on the series that MakeTaxLegend creates, matching them by the
					// formatted rate as the title.
					ArrayList legend = PullTaxLegend(table_at);
					MakeTaxLegend(TheGraph, YearAt, legend);
					ArrayList column = MakeTaxColumn(TheGraph, AgeAt, table_at);
					TheGraph.ColumnAdd(AgeAt, YearAt.ToString());
					// The column holds running totals, so each row mark sits at the top of a tier
					// band.
					foreach(decimal amount in column)
					{
						TheGraph.RowAdd((double)amount, TextForm.SetDollar(amount, 0));
					}
					descrip = ("" +
						descrip +
						"Taxes Payable:  " +
						TextForm.SetDollar(due_at, 0)
						);
					break;
				}
				case 7:
				{
					header[0] = "After Conversion";
					Packet data_block = DataOut.GetPacket("After");
					int AgeAt = PullTaxColumn(DataOption, AgeStart);
					int YearAt = (year + (AgeAt - AgeStart));
					// After conversion, the tax payable adds the conversion tax (AddDue) to the
					// regular tax at that age.
					decimal due_at = data_block.GetDecimal("Due", AgeAt) + data_block.GetDecimal("AddDue", AgeAt);
					string table_at = data_block.GetString("Table", AgeAt);
					ArrayList legend = PullTaxLegend(table_at);
					MakeTaxLegend(TheGraph, YearAt, legend);
					ArrayList column = MakeTaxColumn(TheGraph, AgeAt, table_at);
					TheGraph.ColumnAdd(AgeAt, YearAt.ToString());
					foreach(decimal amount in column)
					{
						TheGraph.RowAdd((double)amount, TextForm.SetDollar(amount, 0));
					}
					descrip = ("" +
						descrip +
						"Taxes Payable:  " +
						TextForm.SetDollar(due_at, 0)
						);
					break;
				}
				case 8:
				{
					header[0] = "Tax Bracket";
					Packet data_block = DataOut.GetPacket("Before");
					// The age, tax and tier XML come from the packet's Cash fields, not from the
					// "Age" option.
					int AgeAt = data_block.GetInt32("CashAge");
					int YearAt = (year + (AgeAt - AgeStart));
					decimal due_at = data_block.GetDecimal("CashDue");
					string table_at = data_block.GetString("CashTable");
					ArrayList legend = PullTaxLegend(table_at);
					MakeTaxLegend(TheGraph, YearAt, legend);
					ArrayList column = MakeTaxColumn(TheGraph, AgeAt, table_at);
					TheGraph.ColumnAdd(AgeAt, YearAt.ToString());
					foreach(decimal amount in column)
					{
						TheGraph.RowAdd((double)amount, TextForm.SetDollar(amount, 0));
					}
					descrip = ("" +
						descrip +
						"Taxes Payable:  " +
						TextForm.SetDollar(due_at, 0)
						);
					break;
				}
				case 9:
				{
					header[0] = "Tax Bracket";
					Packet data_block = DataOut.GetPacket("Before");
					// The age comes from CashAge in the Before packet, while the tax and tiers are
					// read from that packet's per-age Due and Table values.
					int AgeAt = data_block.GetInt32("CashAge");
					int YearAt = (year + (AgeAt - AgeStart));
					decimal due_at = data_block.GetDecimal("Due", AgeAt);
					string table_at = data_block.GetString("Table", AgeAt);
					ArrayList legend = PullTaxLegend(table_at);
					MakeTaxLegend(TheGraph, YearAt, legend);
					ArrayList column = MakeTaxColumn(TheGraph, AgeAt, table_at);
					TheGraph.ColumnAdd(AgeAt, YearAt.ToString());
					foreach(decimal amount in column)
					{
						TheGraph.RowAdd((double)amount, TextForm.SetDollar(amount, 0));
					}
					descrip = ("" +
						descrip +
						"Taxes Payable:  " +
						TextForm.SetDollar(due_at, 0)
						);
					break;
				}
			}
		}

		// The title uses the single header line set by the chosen case, or null if no case ran.
		TheGraph.TitleText(header, 0.05F);
		TheGraph.Description = descrip;
		return;
	}

	/// <summary>
	/// Returns the one requested age, or age_start when the "Age" array is absent or empty.
	/// </summary>
	private int PullTaxColumn(Packet data_option, int age_start)
	{
		int AgeAt = age_start;
		//	get age(s) for tax column graph
		if(data_option.TestArray("Age"))
		{
			int n = data_option.SizeArray("Age");
			switch(n)
			{
				case 0:
				{
					break;
				}
				case 1:
				{
					AgeAt = data_option.GetInt32("Age", 0);
					break;
				}
				default:
				{
					// More than one age would need several columns, which this chart cannot show.
					throw new Exception("Multiple age graph not supported.");
				}
			}
		}
		return AgeAt;
	}

	/// <summary>
	/// Returns tier rates as decimals in document order; an empty or malformed string makes LoadXml
	/// throw.
	/// </summary>
	private ArrayList PullTaxLegend(string t)
	{
		ArrayList result = new ArrayList();

		XmlDocument doc = new XmlDocument();
		// With a null resolver, no external DTDs or entities are fetched while the tier XML loads.
		doc.XmlResolver = null;
		doc.LoadXml(t);
		XmlElement root = doc.DocumentElement;
		if(root != null)
		{
			foreach(XmlNode node in root.ChildNodes)
			{
				// Tier names are matched without regard to case. Tiers without a Rate are skipped
				// here and in MakeTaxColumn alike, so legend entry i and column band i refer to
				// the same tier.
				if(node.NodeType == XmlNodeType.Element && String.Compare(node.Name, "Tier", true) == 0)
				{
					XmlElement elem = (XmlElement)node;
					if(elem.HasAttribute("Rate"))
					{
						// Convert.ToDecimal parses with the current culture and throws on text
						// that is not a number.
						decimal rate = Convert.ToDecimal(elem.GetAttribute("Rate"));
						result.Add(rate);
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Creates one series per rate, titled with the rate formatted to one decimal place, which
	/// MakeTaxColumn then relies on.
	/// </summary>
	private void MakeTaxLegend(Graph the_graph, int y, ArrayList legend)
	{
		ArrayList colors = new ArrayList();
		// Years before 2011 get an extra green color at the front, which shifts every later tier's
		// color by one. This gives seven colors instead of six, and a tier beyond the list's count
		// makes colors[i] throw.
		if(y < 2011)
		{
			colors.Add(System.Drawing.Color.FromArgb(48, 255, 48));
		}
		colors.Add(System.Drawing.Color.FromArgb(48, 128, 255));
		colors.Add(System.Drawing.Color.FromArgb(48, 48, 255));
		colors.Add(System.Drawing.Color.FromArgb(168, 48, 255));
		colors.Add(System.Drawing.Color.FromArgb(255, 48, 48));
		colors.Add(System.Drawing.Color.FromArgb(255, 168, 48));
		colors.Add(System.Drawing.Color.FromArgb(255, 255, 48));
		for(int i = 0; i < legend.Count; ++i)
		{
			decimal rate = (decimal)legend[i];
			string title = TextForm.SetPercent(rate, 1);
			int option = 0;
			// The first tier is the base, and each later tier is created with OptionStack.
			if(i > 0)
			{
				option = Graph.OptionStack;
			}
			// Every series covers the full 0 to 100 range, so the column age set later falls
			// inside it.
			the_graph.DataAdd(title, 0, 100, (System.Drawing.Color)colors[i], 2, option);
		}
		return;
	}

	/// <summary>
	/// Sets each tier's amount at the given age and returns the running totals. For example,
	/// amounts of 8000, 24000 and 10000 return 8000, 32000 and 42000.
	/// </summary>
	private ArrayList MakeTaxColumn(Graph the_graph, int age, string t)
	{
		ArrayList result = new ArrayList();

		decimal sum = 0;
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(t);
		XmlElement root = doc.DocumentElement;
		if(root != null)
		{
			foreach(XmlNode node in root.ChildNodes)
			{
				if(node.NodeType == XmlNodeType.Element && String.Compare(node.Name, "Tier", true) == 0)
				{
					XmlElement elem = (XmlElement)node;
					if(elem.HasAttribute("Rate"))
					{
						decimal rate = Convert.ToDecimal(elem.GetAttribute("Rate"));
						// Must be formatted exactly as in MakeTaxLegend so that SetValue finds the
						// series created there.
						string title = TextForm.SetPercent(rate, 1);
						// A tier without an Amount still adds a zero band, so the result keeps one
						// entry per legend rate.
						decimal amount = 0;
						if(elem.HasAttribute("Amount"))
						{
							amount = Convert.ToDecimal(elem.GetAttribute("Amount"));
						}
						the_graph.SetValue(title, age, (double)amount);
						sum += amount;
						result.Add(sum);
					}
				}
			}
		}

		return result;
	}

}
}

/// <summary>
/// Holds process-wide lookup tables shared by every RothGraph.
/// </summary>
class GraphLookups
{
	/// <summary>
	/// Null until the first DoGraph call fills it, after which it maps upper-case chart names to
	/// case numbers 0 to 9.
	/// </summary>
	internal static Hashtable SeriesCodes;
}
