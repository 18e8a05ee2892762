/*
 * Builds a Roth conversion proposal and appends it as pages to a Canvas. DoPrint extracts an RTF
 * template from the resources into a temp file, then substitutes client, agent, broker, spouse and
 * tax-option tokens from the input packets. It enables each page section whose DataOption flag is
 * 1, filling its tables through TableClear, TableEntry and DoTable, and registering graphs that
 * are drawn to temp bitmaps. DoLogic, DoSub and ToCanvas then render the pages, after which
 * footers are stamped and the temp files deleted. The template, the temp-file list and the
 * PropDate, PropVersion and Page fields are shared state across these steps, and every token and
 * table must be registered before DoLogic runs.
 */
namespace RothPrint {
//
// RothPrint
// A BasePrint derivative that prints the Roth conversion proposal
//
using System;
using System.Collections;
using System.Drawing;
using Library;
//
// The RothPrint Class:
//
public class RothPrint : BasePrint {
	//
	// PropVersion is set at run-time from the three version
	// numbers for the three parts of the Roth product: input,
	// output, print. A "StampOutput" value in the input data
	// replaces it.
	//
	private string RName;
	/// <summary>
	/// Long-form date of today, set at the start of DoPrint and reused in every page footer.
	/// </summary>
	private string PropDate;
	private string PropVersion;
	/// <summary>
	/// PageFrom and PageTo bound the canvas pages this print appends. PagePre counts leading pages
	/// (the cover) that are left out of the footer numbering, and PagePost counts trailing ones.
	/// </summary>
	private int PageFrom;
	private int PageTo;
	private int PagePre;
	private int PagePost;

	public RothPrint() {
		AssemblyInfo info= new AssemblyInfo();
		VNum= info.Version.ToString();
		Comment= info.Description;
		// RPath prefixes every resource lookup and the graph-loader call below.
		RPath= info.RPath;
	
		// This overrides the assembly version assigned just above, so the VNum used in PropVersion
		// is "2". Comment and RPath keep their assembly values.
		VNum= "2";
		// Resources are addressed as RPath+RName+"|"+item, for example the template item
		// "Roth.RTF" or an image file name.
		RName= "RothPrint.NETRes";
		}
	/// <summary>
	/// Fills the template from the four packets and appends the rendered proposal to C. DataPerson
	/// supplies client, agent and broker fields. DataIn supplies inputs, spouse data and conversion
	/// settings. DataOut supplies the age range, totals and the "Before" and "After" ledgers.
	/// DataOption supplies the page flags and graph layouts. The method throws when no page flag
	/// equals 1.
	/// </summary>
	public override void DoPrint(
		Packet DataPerson, Packet DataIn, Packet DataOut,
		Packet DataOption, Canvas C) {
		//
		string[] text_sex= { "Male", "Female" };
		// Indexed by the integer "Status" and "TaxStatus" values. Index 1 is the jointly status,
		// which is why the report tests TaxStatus==1 for $IsJoint.
		string[] text_status= { "Single",
			"Married filing jointly",
			"Married filing separately",
			"Head of household" };
		//
		int x, xx;
		// Collects the path of every temp file made here (template, images, graphs) so the
		// clean-up loop at the end can delete them all.
		ArrayList tlist= new ArrayList();

		// Date stamps
		PropDate= System.DateTime.Today.ToString("MMMM d, yyyy");

		// Temporary file stuff: copy the template from resource
		Template llayout= new Template();
		ResLoad xload= new ResLoad();
		// The template resource is written to a temp file because FileRead takes a file name.
		string tname= System.IO.Path.GetTempFileName();
		xload.Extract(RPath+RName+"|Roth.RTF",tname);
		tlist.Add(tname);
		TemplateInfo tinfo= llayout.FileRead(tname);
		string xTag= string.Empty;
		// When the template carries its own VNum comment, it becomes a fourth version part.
		// Otherwise xTag stays empty and the version has three parts.
		if(tinfo.Comments.TestValue("VNum")) {
			xTag= "."+tinfo.Comments.GetString("VNum");
			}

		// Replace references in template
		PropVersion= DataIn.GetString("Version")+"."+
			DataOut.GetString("Version")+"."+
			VNum+xTag;
		if(DataIn.TestValue("StampOutput")) {
			PropVersion= DataIn.GetString("StampOutput");
			}
		llayout.DoRef(tlist,RPath);

		// Substitute standard tokens
		llayout.SubToken("$ProposalDate",PropDate);
		llayout.SubToken("$ProposalVersion",PropVersion);

		// Substitute client tokens
		llayout.SubToken("$CNameFirst",
			DataPerson.GetString("ClientNameFirst"));
		llayout.SubToken("$CNameMiddle",
			DataPerson.GetString("ClientNameMiddle"));
		llayout.SubToken("$CNameLast",
			DataPerson.GetString("ClientNameLast"));
		llayout.SubToken("$ClientName",
			DataPerson.GetString("ClientName"));
		// A blank or whitespace-only value is not substituted at all, so the token is left as it
		// is in the template.
		Conditional(llayout,"$CAddress",
			DataPerson.GetString("ClientAddress"));
		Conditional(llayout,"$CCity",
			DataPerson.GetString("ClientCity"));
		llayout.SubToken("$CStateCode",
			DataPerson.GetString("ClientStateCode"));
		llayout.SubToken("$CStateName",
			DataPerson.GetString("ClientStateName"));
		Conditional(llayout,"$CZip",
			DataPerson.GetString("ClientZip"));
		// The locale is empty whenever the city is blank, so Conditional then skips $CLocale.
		Conditional(llayout,"$CLocale",GetLocale(
			DataPerson.GetString("ClientCity"),
			DataPerson.GetString("ClientStateCode"),
			DataPerson.GetString("ClientZip")));
		// The date is formatted even when ClientDOB is absent. Only $HasCDOB records whether the
		// value was actually present.
		llayout.SubToken("$CDOB",
			DataPerson.GetDateTime("ClientDOB").ToString(
				"MMMM d, yyyy"));
		if(DataPerson.TestValue("ClientDOB")) llayout.SubToken("$HasCDOB",string.Empty);
		llayout.SubToken("$CAge",
			DataPerson.GetInt32("ClientAge").ToString());
		// ClientSex is used directly as an index, so only 0 and 1 select a text.
		llayout.SubToken("$CSex",
			text_sex[DataPerson.GetInt32("ClientSex")]);
		x= DataPerson.GetInt32("ClientLifeExpAge");
		// A life-expectancy age of 0 means none was given and falls back to 100.
		if(x==0) x= 100;
		llayout.SubToken("$CAgeDeath",x.ToString());

		// Substitute agent tokens
		llayout.SubToken("$ANameFirst",
			DataPerson.GetString("AgentNameFirst"));
		llayout.SubToken("$ANameMiddle",
			DataPerson.GetString("AgentNameMiddle"));
		llayout.SubToken("$ANameLast",
			DataPerson.GetString("AgentNameLast"));
		llayout.SubToken("$AName",
			DataPerson.GetString("AgentName"));
		Conditional(llayout,"$AAgency",
			DataPerson.GetString("AgentAgency"));
		Conditional(llayout,"$AAddress",
			DataPerson.GetString("AgentAddress"));
		Conditional(llayout,"$ACity",
			DataPerson.GetString("AgentCity"));
		llayout.SubToken("$AStateCode",
			DataPerson.GetString("AgentStateCode"));
		llayout.SubToken("$AStateName",
			DataPerson.GetString("AgentStateName"));
		Conditional(llayout,"$AZip",
			DataPerson.GetString("AgentZip"));
		Conditional(llayout,"$ALocale",GetLocale(
			DataPerson.GetString("AgentCity"),
			DataPerson.GetString("AgentStateCode"),
			DataPerson.GetString("AgentZip")));
		Conditional(llayout,"$APhone",
			DataPerson.GetString("AgentPhone"));
		Conditional(llayout,"$AEMail",
			DataPerson.GetString("AgentEMail"));
		string aLicense= DataPerson.GetString("AgentLicense");
		// A blank license leaves $ALicense unsubstituted. Otherwise the value is prefixed with
		// "License: ".
		if(aLicense.Trim().Length > 0) {
			llayout.SubToken("$ALicense","License: "+aLicense);
			}
		// Read here but only used in the summary report, where "isCPA" is substituted only when
		// this is false.
		bool aCPA= DataPerson.GetBoolean("AgentTaxAdvisor");

		// Substitute broker tokens
		llayout.SubToken("$BName",
			DataPerson.GetString("BrokerName"));
		llayout.SubToken("$BAddress",
			DataPerson.GetString("BrokerAddress"));
		llayout.SubToken("$BCity",
			DataPerson.GetString("BrokerCity"));
		llayout.SubToken("$BStateCode",
			DataPerson.GetString("BrokerStateCode"));
		llayout.SubToken("$BStateName",
			DataPerson.GetString("BrokerStateName"));
		llayout.SubToken("$BZip",
			DataPerson.GetString("BrokerZip"));
		llayout.SubToken("$BLocale",GetLocale(
			DataPerson.GetString("BrokerCity"),
			DataPerson.GetString("BrokerStateCode"),
			DataPerson.GetString("BrokerZip")));
		// Joins the address and locale with ", " (see GetAddressLine), so a missing street gives
		// just the locale.
		llayout.SubToken("$BAddressLine",GetAddressLine(
			DataPerson.GetString("BrokerAddress"),
			DataPerson.GetString("BrokerCity"),
			DataPerson.GetString("BrokerStateCode"),
			DataPerson.GetString("BrokerZip")));
		llayout.SubToken("$BPhone",
			DataPerson.GetString("BrokerPhone"));
		// Falls back from broker name to agent agency to agent name, each trimmed. The first
		// non-blank value becomes $Advisor.
		string aAdvisor= DataPerson.GetString("BrokerName").Trim();
		if(aAdvisor.Length==0) {
			aAdvisor= DataPerson.GetString("AgentAgency").Trim();
			if(aAdvisor.Length==0)
				aAdvisor= DataPerson.GetString("AgentName").Trim();
			}
		llayout.SubToken("$Advisor",aAdvisor);

		// Substitute spouse tokens
		if(DataIn.GetBoolean("HasSpouse")) {
			llayout.SubToken("$HasSpouse",string.Empty);
			llayout.SubToken("$SNameFirst",
				DataIn.GetString("SpouseNameFirst"));
			llayout.SubToken("$SNameMiddle",
				DataIn.GetString("SpouseNameMiddle"));
			llayout.SubToken("$SNameLast",
				DataIn.GetString("SpouseNameLast"));
			llayout.SubToken("$SpouseName",
				DataIn.GetString("SpouseName"));
			llayout.SubToken("$SDOB",
				DataIn.GetDateTime("SpouseDOB").ToString(
					"MMMM d, yyyy"));
			if(DataIn.TestValue("SpouseDOB")) llayout.SubToken("$HasSDOB",string.Empty);
			llayout.SubToken("$SAge",
				DataIn.GetInt32("SpouseAge").ToString());
			llayout.SubToken("$SSex",
				text_sex[DataIn.GetInt32("SpouseSex")]);
			x= DataIn.GetInt32("SpouseLifeExpAge");
			if(x==0) x= 100;
			llayout.SubToken("$SAgeDeath",x.ToString());
			}

		// Substitute tax options
		if(DataIn.GetDecimal("TaxInflation") > 0) {
			llayout.SubToken("$TaxInflation",TextForm.SetPercent(
				DataIn.GetDecimal("TaxInflation"),2));
			}
		// The bump year is substituted only together with a positive bump rate.
		if(DataIn.GetDecimal("TaxBumpRate") > 0) {
			llayout.SubToken("$TaxBumpRate",TextForm.SetPercent(
				DataIn.GetDecimal("TaxBumpRate"),2));
			llayout.SubToken("$TaxBumpYear",
				DataIn.GetInt32("TaxBumpYear").ToString());
			}
		if(DataIn.GetBoolean("TaxProposedLimit")) {
			llayout.SubToken("$TaxProposedLimit",string.Empty);
			}
		if(DataIn.GetBoolean("TaxProposedSurcharge")) {
			llayout.SubToken("$TaxProposedSurcharge",string.Empty);
			}

		// Options for pre-sections
		int xAgeStart= DataOut.GetInt32("AgeStart");
		int xAgeStop= DataOut.GetInt32("AgeStop");
		Packet xBefore= DataOut.GetPacket("Before");
		Packet xAfter= DataOut.GetPacket("After");
		//
		// Print pre-options
		//
		bool fAnyPage= false;
		PagePre= 0;
		PagePost= 0;

		// Build title page
		if(DataOption.GetInt32("PageCover") == 1) {
			fAnyPage= true;
			llayout.SubToken("$PageCover","");
			// The cover image is placed only when the template's comments give a FrameCover
			// rectangle. ImageCover names the resource image to fit into that rectangle.
			if(tinfo.Comments.TestValue("FrameCover")) {
				Rectangle aCover= GetFrameArea(
					tinfo.Comments.GetString("FrameCover"));
				string aName= tinfo.Comments.GetString(
					"ImageCover");
				LayoutImage(llayout,"Cover",tlist,
					aName,xload,aCover);
				}
			PagePre++;
			}

		// Build disclosure page
		if(DataOption.GetInt32("PageDisclosure") == 1) {
			fAnyPage= true;
			llayout.SubToken("$PageDisclosure","");
			// $HasBroker depends on BrokerName being non-empty without trimming, unlike the
			// trimmed $Advisor test.
			if(DataPerson.GetString("BrokerName").Length > 0) {
				llayout.SubToken("$HasBroker","");
				}
			}

		// Build summary report
		if(DataOption.GetInt32("PageReport") == 1) {
			fAnyPage= true;
			llayout.SubToken("$PageReport","");
			if(DataIn.GetInt32("TaxStatus")==1) {
				llayout.SubToken("$IsJoint","");
				}
			// The year count equals the number of ledger rows. For example, ages 65 to 95 give 30.
			x= xAgeStop - xAgeStart;
			llayout.SubToken("$TotalYears",x.ToString());

			// Compute summary values
			decimal xAddGross= xAfter.GetDecimal("TotalAddGross");
			decimal xAddDue= xAfter.GetDecimal("TotalAddDue");
			decimal xGross= xBefore.GetDecimal("TotalGross");
			decimal xDue= xBefore.GetDecimal("TotalDue");
			decimal xInvest= xBefore.GetDecimal("TotalInvest");
			decimal xPayment=
				xBefore.GetDecimal("TotalPayment");
			decimal xUnused= xBefore.GetDecimal("TotalUnused");
			decimal xBalance=xBefore.GetDecimal("TotalBalance");
			decimal yGross= xAfter.GetDecimal("TotalGross");
			decimal yDue= xAfter.GetDecimal("TotalDue");
			decimal yInvest=xAfter.GetDecimal("TotalInvest");
			decimal yPayment=
				xAfter.GetDecimal("TotalPayment");
			decimal yUnused= xAfter.GetDecimal("TotalUnused");
			decimal yBalance=xAfter.GetDecimal("TotalBalance");
			decimal xCost= DataOut.GetDecimal("TotalCost");
			decimal xBenefit=DataOut.GetDecimal("TotalBenefit");

			// Substitute summaries
			llayout.SubToken("$TotalGrossBefore",
				TextForm.SetDollar(xGross,0));
			llayout.SubToken("$TotalGrossAfter",
				TextForm.SetDollar(yGross,0));
			llayout.SubToken("$TotalDueBefore",
				TextForm.SetDollar(xDue,0));
			llayout.SubToken("$TotalDueAfter",
				TextForm.SetDollar(yDue,0));
			llayout.SubToken("$TotalInvestBefore",
				TextForm.SetDollar(xInvest,0));
			llayout.SubToken("$TotalInvestAfter",
				TextForm.SetDollar(yInvest,0));
			llayout.SubToken("$TotalPaymentBefore",
				TextForm.SetDollar(xPayment,0));
			llayout.SubToken("$TotalPaymentAfter",
				TextForm.SetDollar(yPayment,0));
			llayout.SubToken("$TotalNetBefore",
				TextForm.SetDollar(xUnused,0));
			llayout.SubToken("$TotalNetAfter",
				TextForm.SetDollar(yUnused,0));
			llayout.SubToken("$TotalBalanceBefore",
				TextForm.SetDollar(xBalance,0));
			llayout.SubToken("$TotalBalanceAfter",
				TextForm.SetDollar(yBalance,0));
			// Sign - ascertain < BEFORE, after >
			if(System.Math.Sign(yUnused-xUnused) == -1) {
				llayout.SubToken("$TotalNetDelta",
					TextForm.SetDollar(
						(xUnused-yUnused),0));
				llayout.SubToken("$NetHighLow","lower");
				}
			else {
				llayout.SubToken("$TotalNetDelta",
					TextForm.SetDollar(
						(yUnused-xUnused),0));
				llayout.SubToken("$NetHighLow","higher");
				}
			if(System.Math.Sign(yBalance-xBalance) == -1) {
				llayout.SubToken("$TotalBalanceDelta",
					TextForm.SetDollar(
						(xBalance-yBalance),0));
				llayout.SubToken("$BalanceHighLow",
					"lower");
				}
			else {
				llayout.SubToken("$TotalBalanceDelta",
					TextForm.SetDollar(
						(yBalance-xBalance),0));
				llayout.SubToken("$BalanceHighLow",
					"higher");
				}
			// Summary (only)
			llayout.SubToken("$TotalAddGross",
				TextForm.SetDollar(xAddGross,0));
			llayout.SubToken("$TotalAddDue",
				TextForm.SetDollar(xAddDue,0));
			llayout.SubToken("$TotalCost",
				TextForm.SetDollar(xCost,0));
			llayout.SubToken("$TotalBenefit",
				TextForm.SetDollar(xBenefit,0));
			// The "isCPA" token is substituted with empty text only when the agent is not a tax
			// advisor.
			if(!aCPA) llayout.SubToken("isCPA",string.Empty);

			// Draw summary graphs
			Graph gIncomeBefore= MakeTheGraph("IncomeBefore",
				DataPerson,DataIn,DataOut,DataOption);
			Graph gIncomeAfter= MakeTheGraph("IncomeAfter",
				DataPerson,DataIn,DataOut,DataOption);
			Library.GraphUtil.SyncRow(gIncomeBefore,
				gIncomeAfter);
			DrawTheGraph(gIncomeBefore,llayout,tlist);
			DrawTheGraph(gIncomeAfter,llayout,tlist);

			// Build emergency section
			if(xBefore.TestValue("CashAge")==true) {
			llayout.SubToken("$PageEmergency","");
			// Sub-ParseTokens
			int xyAge= xBefore.GetInt32("CashAge");
			decimal xyAmount= xBefore.GetDecimal("CashAmount");
			decimal xyTaxes= xBefore.GetDecimal("CashFull");
			// With CashAmount 10000 and CashFull 2500, the total is 12500 and the percent below is
			// 25.
			decimal xyTotal= xyAmount + xyTaxes;
			// The taxes as a percent of CashAmount; a zero amount gives 0 percent.
			decimal xyPercent= 0;
			if(xyAmount!=0) xyPercent= (xyTaxes / xyAmount)*100M;
			llayout.SubToken("$CashAge",
				xyAge.ToString());
			llayout.SubToken("$CashAmount",
				TextForm.SetDollar(xyAmount,0));
			llayout.SubToken("$CashTax",
				TextForm.SetDollar(xyTaxes,0));
			llayout.SubToken("$CashTotal",
				TextForm.SetDollar(xyTotal,0));
			llayout.SubToken("$CashPercent",
				TextForm.SetPercent(xyPercent,0));
			// Build percentages
			decimal sOne= xyTaxes;
			decimal sRate= 5.00M;
			decimal sTen= 0;
			decimal sTwenty= 0;
			// Compounds the taxes at sRate percent for twenty years, keeping the values after the
			// 10th and 20th steps. For 1000 at 5 percent, sTen is about 1628.89 and sTwenty is
			// about 2653.30.
			for(x=0; x<20; x++) {
				sOne= sOne * (1+(sRate*0.01M));
				if(x==9) sTen= sOne;
				if(x==19) sTwenty= sOne;
				}
			llayout.SubToken("$CashBuildRate",
				TextForm.SetPercent(sRate,0));
			llayout.SubToken("$CashBuild10",
				TextForm.SetDollar(sTen,0));
			llayout.SubToken("$CashBuild20",
				TextForm.SetDollar(sTwenty,0));
			// Sub-ParseTablePacket
			int xxStatus= xBefore.GetInt32("Status",xyAge);
			int xxExempt= xBefore.GetInt32("Exempt",xyAge);
			decimal xxDeduction=
				xBefore.GetDecimal("Deduction",xyAge);
			decimal xxAdjusted=
				xBefore.GetDecimal("Adjusted",xyAge);
			llayout.SubToken("$CashStatus",
				text_status[xxStatus]);
			llayout.SubToken("$CashExempt",
				xxExempt.ToString());
			llayout.SubToken("$CashDeduction",
				TextForm.SetDollar(xxDeduction,0));
			llayout.SubToken("$CashAdjusted",
				TextForm.SetDollar(xxAdjusted,0));
			// Draw tax graphs
			Graph gTaxTraditional=
				MakeTheGraph("TaxTraditional",DataPerson,
					DataIn,DataOut,DataOption);
			Graph gTaxRoth= MakeTheGraph("TaxRoth",DataPerson,
				DataIn,DataOut,DataOption);
			// The two tax graphs share one scale, so their bars compare directly. The sync must
			// come before drawing.
			Library.GraphUtil.SyncScale(
				gTaxTraditional,gTaxRoth);
			DrawTheGraph(gTaxTraditional,llayout,tlist);
			DrawTheGraph(gTaxRoth,llayout,tlist);
			}
		}

		// Build comparison ledger
		if(DataOption.GetInt32("PageLedger") == 1) {
			fAnyPage= true;
			llayout.SubToken("$PageLedger","");
			// Each call substitutes $Name plus the prefix (for example $NameBox) with the escaped
			// path of a BMP temp copy of the image.
			LayoutImageName(llayout,"Box",tlist,
				"account_box.jpg",xload);
			LayoutImageName(llayout,"Left",tlist,
				"left_arrow.jpg",xload);
			LayoutImageName(llayout,"Right",tlist,
				"right_arrow.jpg",xload);
			LayoutImageName(llayout,"Umbrella",tlist,
				"umbrella.jpg",xload);

			// Draw ledger graphs
			Graph gUnusedBefore=
				MakeTheGraph("UnusedBefore",DataPerson,
					DataIn,DataOut,DataOption);
			Graph gUnusedAfter=
				MakeTheGraph("UnusedAfter",DataPerson,
					DataIn,DataOut,DataOption);
			Library.GraphUtil.SyncRow(
				gUnusedBefore,gUnusedAfter);
			DrawTheGraph(gUnusedBefore,llayout,tlist);
			DrawTheGraph(gUnusedAfter,llayout,tlist);
			Graph gBalanceBefore=
				MakeTheGraph("BalanceBefore",DataPerson,
					DataIn,DataOut,DataOption);
			Graph gBalanceAfter=
				MakeTheGraph("BalanceAfter",DataPerson,
					DataIn,DataOut,DataOption);
			Library.GraphUtil.SyncRow(
				gBalanceBefore,gBalanceAfter);
			DrawTheGraph(gBalanceBefore,llayout,tlist);
			DrawTheGraph(gBalanceAfter,llayout,tlist);

			// Build comparison tables: Income
			llayout.TableClear();
			bool fIncome= false;
			Color gIncome= Color.FromArgb(128,128,255);
			decimal aData1= 0;
			decimal aData2= 0;
			// aData1 and aData2 are running sums of the before and after unused income. The first
			// age where the after sum exceeds the before sum is highlighted, and only once. Yearly
			// values of 100,100,100 before and 50,120,140 after give sums of 100,200,300 and
			// 50,170,310, so the third row is focused.
			for(x=xAgeStart; x<xAgeStop; x++) {
				xx= x - xAgeStart;

				// Parse data
				decimal d1g=
					xBefore.GetDecimal("Gross",x);
				decimal d1d=
					xBefore.GetDecimal("Due",x);
				decimal d1u=
					xBefore.GetDecimal("Unused",x);
				aData1= aData1 + d1u;
				decimal d2g=
					xAfter.GetDecimal("Gross",x);
				decimal d2d=
					xAfter.GetDecimal("Due",x);
				decimal d2u=
					xAfter.GetDecimal("Unused",x);
				aData2= aData2 + d2u;

				// Focus switch
				bool fFocus= false;
				if(fIncome==false) {
					if(aData2 > aData1) {
						fIncome= true;
						fFocus= true;
						}
					}

				// Build line
				string dLine= string.Empty;
				// Each row has ten "~"-separated cells: the year offset plus 1, the age plus 1,
				// before gross, due, unused and cumulative, then the same four for after.
				dLine= dLine+(xx+1).ToString();
				dLine= dLine+"~"+(x+1).ToString();
				dLine= dLine+"~"
					+TextForm.SetReal(d1g,0);
				dLine= dLine+"~"
					+TextForm.SetReal(d1d,0);
				dLine= dLine+"~"
					+TextForm.SetReal(d1u,0);
				dLine= dLine+"~"
					+this.FocusValue(
						TextForm.SetReal(aData1,0),
						fFocus,gIncome);
				dLine= dLine+"~"
					+TextForm.SetReal(d2g,0);
				dLine= dLine+"~"
					+TextForm.SetReal(d2d,0);
				dLine= dLine+"~"
					+TextForm.SetReal(d2u,0);
				dLine= dLine+"~"
					+this.FocusValue(
						TextForm.SetReal(aData2,0),
						fFocus,gIncome);

				// Breaks
				if(xx > 0) {
					if((xx % 5)==0) {
						llayout.TableEntry(
							string.Empty);
						}
					}

				// Table entry
				llayout.TableEntry(dLine);
				}

			// Output
			llayout.DoTable("TableCompIncome");

			// Build comparison tables: Balance
			llayout.TableClear();
			bool fBalance= false;

			// Comparison tables: Surrender effect
			bool fLiquid= false;
			Color hLiquid= Color.FromArgb(64,160,64);
			Color hBalance=Color.FromArgb(128,128,255);
			decimal bData2= 0;
			decimal bData1= 0;
			// Unlike the income table, bData1 and bData2 are not cumulative. Each is that year's
			// balance plus surrender value.
			for(x=xAgeStart; x<xAgeStop; x++) {
				xx= x - xAgeStart;

				// Parse data
				decimal d1s= xBefore.GetDecimal("Surrender",x);
				decimal d1b= xBefore.GetDecimal("Balance",x);
				bData1= d1b + d1s;
				decimal d2s= xAfter.GetDecimal("Surrender",x);
				decimal d2b= xAfter.GetDecimal("Balance",x);
				bData2= d2b + d2s;

				// Focus switch
				bool fFocus= false;
				// Two independent one-shot highlights: fFocus marks the first year where the after
				// balance plus surrender exceeds the before value, and bFocus marks the first year
				// where the after balance alone exceeds the before balance. They can land on
				// different rows.
				bool bFocus= false;
				if(fLiquid==false) {
					if(bData2 > bData1) {
						fLiquid= true;
						fFocus= true;
						}
					}
				if(fBalance==false) {
					if(d2b > d1b) {
						fBalance= true;
						bFocus= true;
						}
					}

				// Build line
				string eLine= string.Empty;
				eLine= eLine+(xx+1).ToString();
				eLine= eLine+"~"+(x+1).ToString();
				eLine= eLine+"~"
					+FocusValue(
						TextForm.SetReal(bData1,0),
						fFocus,hLiquid);
				eLine= eLine+"~"
					+TextForm.SetReal(d1s,0);
				eLine= eLine+"~"
					+FocusValue(
						TextForm.SetReal(d1b,0),
						bFocus,hBalance);
				eLine= eLine+"~"
					+FocusValue(
						TextForm.SetReal(bData2,0),
						fFocus,hLiquid);
				eLine= eLine+"~"
					+TextForm.SetReal(d2s,0);
				eLine= eLine+"~"
					+FocusValue(
						TextForm.SetReal(d2b,0),
						bFocus,hBalance);

				// Breaks
				if(xx > 0) {
					if((xx % 5)==0) {
						llayout.TableEntry(
							string.Empty);
						}
					}

				// Table entry
				llayout.TableEntry(eLine);
				}

			// Output
			llayout.DoTable("TableCompBalance");

			// Build conversion tables
			bool aAnnuity= false;
			// Conversion years are printed as the current year plus the ledger offset, so the
			// first ledger row is this year.
			int xYear= System.DateTime.Today.Year;
			// The conversion table is built only when the After ledger has a non-empty Conversion
			// array. Input packet x and output packet x are paired by index.
			if(xAfter.TestArray("Conversion")) {
				xx= xAfter.SizeArray("Conversion");
				if(xx>0) {
				llayout.SubToken("$PageConversion","");
				llayout.TableClear();
				for(x= 0; x < xx; x++) {
					Packet data_c_in, data_c_out;
					data_c_in= DataIn.GetPacket(
						"Conversion",x);
					data_c_out= xAfter.GetPacket(
						"Conversion",x);

					// Start with simple parts
					string aLine= string.Empty;
					aLine +=data_c_in.GetString(
						"Description");
					aLine= aLine+"~"+data_c_in.GetString(
						"NameCompany");
					aLine= aLine+"~"+data_c_in.GetString(
						"NameProduct");
					string prodClass= data_c_in.GetString(
						"ProductClass");
					string aClass=
						"Hypothetical Investment";
					// The class match ignores case. ANNUITY and EIA also set aAnnuity, VA does
					// not, and any other value prints "Hypothetical Investment".
					switch(prodClass.ToUpper()) {
					case "ANNUITY":
						aClass=
							"Traditional Annuity";
						aAnnuity= true;
						break;
					case "EIA":
						aClass=
							"Fixed Indexed Annuity";
						aAnnuity= true;
						break;
					case "VA":
						aClass=
							"Variable Annuity";
						break;
					}
					aLine= aLine+"~"+aClass;
					decimal xAmount= 
						data_c_out.GetDecimal(
						"Amount");
					aLine= aLine+"~"
						+TextForm.SetDollar(
						xAmount,0);
					DateTime adate=
						data_c_in.GetDateTime(
						"Date");
					aLine= aLine+"~"+adate.Year.ToString();
					decimal xGross= 0;
					decimal xTotal= 0;
					string aYears= string.Empty;
					// Lists each year with a positive NewGross, joined by " and ", and sums NewDue
					// only for those years. If NewGross is positive at offsets 1 and 3, aYears
					// reads "Y and Y+2", where Y is the current year.
					for(int t= xAgeStart;
						t < xAgeStop; t++) {
						int tt= t - xAgeStart + 1;
						decimal g,d;
						g= data_c_out.GetDecimal(
							"NewGross",t);
						if(g > 0) {
							d= data_c_out.GetDecimal(
							"NewDue",t);
							xGross= xGross + g;
							xTotal= xTotal + d;
							if(aYears.Length > 0) {
							aYears=aYears+" and ";
							}
						aYears= aYears+(xYear+tt-1);
							}
						}
					aLine= aLine+"~"
						+TextForm.SetDollar(
						xTotal,0);
					aLine= aLine+"~"+aYears;
					// Pay taxes
					string aTaxPay= string.Empty;
					// A TaxPay value outside 0, 1 and 2 leaves the cell empty.
					switch(data_c_in.GetInt32(
						"TaxPay")) {
					case 0:
						aTaxPay= "Paid using current assets";
						break;
					case 1:
						aTaxPay= "Paid using an equity line of credit";
						break;
					case 2:
					aTaxPay= "Paid using a distribution";
						break;
					}
					aLine= aLine+"~"+aTaxPay;
					// Bonus?
					if(data_c_in.GetDecimal(
						"PremiumBonus") > 0) {
						aLine= aLine+"~"
						+TextForm.SetPercent(
						data_c_in.GetDecimal(
						"PremiumBonus"),2)
					+" Premium Bonus";
						xAmount= xAmount
						+(xAmount
						*(data_c_in.GetDecimal(
						"PremiumBonus")*0.01M));
						}
					else {
					aLine +="~";
						}
					aLine= aLine+"~"
						+TextForm.SetDollar(
						xAmount,0);
					llayout.TableEntry(aLine);
					}
				llayout.DoTable("TableConversion");
				}
				}
			// The "isAnnuity" token is substituted once, after the loop, when any conversion was
			// classed ANNUITY or EIA.
			if(aAnnuity) {
				llayout.SubToken("isAnnuity",string.Empty);
				}
			}

		// Build detail page
		if(DataOption.GetInt32("PageDetail") == 1) {
			fAnyPage= true;
			llayout.SubToken("$PageDetail","");
			// Income
			DetailIncome(llayout,"DetailIncome",xBefore,
				xAgeStart,xAgeStop);
			// Assets: Before
			DetailAsset(llayout,"DetailBeforeAsset",
				xBefore,xAgeStart,xAgeStop);
			// The home table and its $HasHomeBefore flag appear only when the ledger has a Home
			// value.
			if(xBefore.TestValue("Home")) {
				llayout.SubToken("$HasHomeBefore",string.Empty);
				DetailHome(llayout,"DetailBeforeHome",
					xBefore,xAgeStart,xAgeStop);
				}
			DetailTax(llayout,"DetailBeforeTax",xBefore,
				xAgeStart,xAgeStop,text_status);
			// Assets: Conversion
			if(xAfter.TestArray("Conversion")) {
				xx= xAfter.SizeArray("Conversion");
				if(xx > 0) {
					llayout.SubToken("$HasConversion",
						string.Empty);
					llayout.TableClear();
					for(x= 0; x < xx; x++) {
						// Start line sample
						string aLine= string.Empty;
						Packet Xc_in, Xc_out;
						Xc_in= DataIn.GetPacket(
							"Conversion",x);
						Xc_out= xAfter.GetPacket(
							"Conversion",x);
						aLine +=Xc_in.GetString(
							"Description");
						aLine= aLine+"~"
							+Xc_in.GetString(
							"NameCompany");
						aLine= aLine+"~"
							+Xc_in.GetString(
							"NameProduct");
						decimal xAmount= 
							Xc_out.GetDecimal(
							"Amount");
						aLine= aLine+"~"
							+TextForm.SetDollar(
							xAmount,0);
						DateTime adate=
							Xc_in.GetDateTime(
							"Date");
						aLine= aLine+"~"
							+adate.Year.ToString();
						// Build graphs
						string xyLine= string.Empty;
						// gTop restarts for each conversion, so each row's images start at the
						// same vertical offset.
						int gTop= 3600;
						for(int t= xAgeStart;
							t < xAgeStop; t++) {
							if(Xc_out.GetDecimal(
							"NewGross",t) > 0) {
							Packet tGraph;
							tGraph= 
							new Packet();
							// The Age value is imported into the graph parameters, so each graph
							// pair shows the single conversion age t.
							tGraph["Age",0]= t;
							Graph gTaxB,gTaxA;
							gTaxB= MakeTheGraph(
							"TaxBefore",
							DataPerson,DataIn,
							DataOut,DataOption,
							tGraph);
							gTaxA= MakeTheGraph(
							"TaxAfter",
							DataPerson,DataIn,
							DataOut,DataOption,
							tGraph);
							// Tags get "_" plus the conversion index and age appended, for example
							// TaxBefore_0_65. DrawTheGraph keys its $GraphFile and $GraphText
							// tokens by tag, so each pair needs a distinct one.
							gTaxB.Tag= 
							(string)gTaxB.Tag+"_"+
							x.ToString()+"_"+
							t.ToString();
							gTaxA.Tag= 
							(string)gTaxA.Tag+"_"+
							x.ToString()+"_"+
							t.ToString();
							Library.GraphUtil.SyncScale(
							gTaxB,gTaxA);
							DrawTheGraph(gTaxB,
								llayout,tlist);
							DrawTheGraph(gTaxA,
								llayout,tlist);
							// Each year that has a conversion gross adds a row of two images: the
							// before graph at horizontal offset 8280 and the after graph 3600
							// further right. The vertical offset gTop starts at 3600 and moves down
							// 2880 per year, so the second such year sits at 6480.
							int h= 8280;
							// The row cell holds the $GraphFile token, not a path. DrawTheGraph
							// has already registered that token under the same tag for
							// substitution.
							xyLine= xyLine
							+" \\{Image,"+h.ToString()
							+","+gTop
							+",3240,2340,$GraphFile"
							+(string)gTaxB.Tag
							+",false\\}";
							h += 3600;
							xyLine=xyLine
							+" \\{Image,"+h.ToString()
							+","+gTop
							+",3240,2340,$GraphFile"
							+(string)gTaxA.Tag
							+",false\\}";
							gTop += 2880;
							}
						}
					// End line, go
						aLine= aLine+"~"+xyLine;
						llayout.TableEntry(aLine);
						}
					llayout.DoTable("DetailRoth");
					// The per-conversion tables are built with the alternate "&#" markers and '^'
					// item character.
					llayout.TableStart="&#table";
					llayout.TableStop="&#endtable";
					llayout.EntryStart="&#entry";
					llayout.EntryStop="&#endentry";
					llayout.ItemNumber='^';
					for(x= 0; x < xx; x++) {
						DetailRoth(llayout,
							"DetailRoth",xAfter,
							xAgeStart,xAgeStop,x);
						}
					// The "$#" markers and '~' item character are restored, so the after-asset,
					// home and tax tables built next use the defaults.
					llayout.TableStart="$#table";
					llayout.TableStop="$#endtable";
					llayout.EntryStart="$#entry";
					llayout.EntryStop="$#endentry";
					llayout.ItemNumber='~';
					}
				}
			// Assets: After
			DetailAsset(llayout,"DetailAfterAsset",xAfter,
				xAgeStart,xAgeStop);
			if(xAfter.TestValue("Home")) {
				llayout.SubToken("$HasHomeAfter",string.Empty);
				DetailHome(llayout,"DetailAfterHome",xAfter,
					xAgeStart,xAgeStop);
				}
			DetailTax(llayout,"DetailAfterTax",xAfter,
				xAgeStart,xAgeStop,text_status);
			} // endif("PageDetail")

		// If empty print, then ERROR: complete it
		if(!fAnyPage) {
			throw new Exception(
				"Empty output (\"Page...\" indicators all off)");
			}

		// Spawn print
		llayout.DoLogic();
		llayout.DoSub();
		// The new pages start right after those already on the canvas.
		PageFrom= C.PageTotal;
		PageFrom++;
		C.PageNumber= PageFrom;
		llayout.ToCanvas(C);

		// Detect actually printed pages
		while(C.GetPageForm(C.PageTotal) == 0)
			C.Delete(C.PageTotal);
		// The loop above removes trailing pages whose form value is 0, so PageTo is the last page
		// kept.
		PageTo= C.PageTotal;

		// Page footer
		C.MarginTop= 0;
		C.MarginBottom= 0;
		C.FontName= "Arial";
		C.FontSize= 10;
		C.FontBold= false;
		C.FontItalic= false;
		C.FontUnder= false;
		C.Justify= 1;
		// The pages before the footer loop are excluded. With 3 existing pages, PageFrom is 4. If
		// PageTo is 10, PagePre is 1 and PagePost is 0, then xCount is 10-0-(4+1)+1 = 6, so pages
		// 5 to 10 read "Page 1 of 6" through "Page 6 of 6".
		int xCount= PageTo - PagePost - (PageFrom + PagePre) + 1;
		for(x= 0; x < xCount; x++) {
			C.PageNumber= PageFrom + PagePre + x;
			C.CursorY= 360;
			C.FontSize= 6;
			// Each of the three blocks resets CursorY to the same distance above the page bottom,
			// so they share one starting line and differ only in their Justify setting.
			C.CursorY= C.GetPageSize(C.PageNumber).Height - 1080;
			C.Justify= 0;
			C.PutText("Printed "+PropDate);
			C.NewParagraph();
			C.PutText("Presented by "+
				DataPerson.GetString("AgentName")+" "+
				DataPerson.GetString("AgentPhone"));
			C.NewParagraph();
			C.CursorY= C.GetPageSize(C.PageNumber).Height-1080;
			C.Justify= 1;
			C.PutText("Page "+(x+1).ToString()+" of "+
				(xCount).ToString());
			C.NewParagraph();
			C.CursorY= C.GetPageSize(C.PageNumber).Height-1080;
			C.Justify= 2;
			C.PutText("Roth Conversion "+PropVersion);
			C.NewParagraph();
			C.PutText("Copyright "+
				System.DateTime.Today.Year.ToString()+
				", TelnoVio, Inc. All rights reserved.");
			C.NewParagraph();
			}

		// Clean-up
		xx= tlist.Count;
		for(x= 0; x < xx; x++)
			System.IO.File.Delete((string)tlist[x]);
		}
	/// <summary>
	/// "Springfield", "IL" and "62701" give "Springfield, IL  62701", with two spaces before the
	/// zip. A blank city gives an empty string even when a state or zip is present.
	/// </summary>
	private string GetLocale(
		string d_city,string d_state,string d_zip) {
		//
		// Returns "city, state  zip" if the city is not blank
		//
		string aResult= string.Empty;
		if(d_city.Length > 0) {
			aResult= aResult + d_city + ", " + d_state;
			if(d_zip.Length > 0) aResult= aResult + "  " + d_zip;
			}
		return aResult;
		}
	/// <summary>
	/// "12 Main St" plus that locale gives "12 Main St, Springfield, IL  62701". With an empty
	/// address only the locale is returned, and with a blank city only the address.
	/// </summary>
	private string GetAddressLine(
		string d_address,
		string d_city,
		string d_state,
		string d_zip) {
		//
		// Formats an address as ADDRESS, [LOCALE]
		//
		string bLocale= GetLocale(d_city,d_state,d_zip);
		string aResult= string.Empty;
		aResult= aResult + d_address;
		if(bLocale.Length > 0) {
			if(aResult.Length > 0) aResult= aResult + ", ";
			aResult= aResult + bLocale;
			}
		return aResult;
		}
	/// <summary>
	/// Substitution is skipped for whitespace-only data, so the template token is left untouched.
	/// </summary>
	private void Conditional(
		Template layout, string tkey, string tdata) {
		//
		// Conditionally adds print strings
		//
		if(tdata.Trim().Length == 0) return;
		layout.SubToken(tkey,tdata);
		}
	/// <summary>
	/// Saves the resource image as a BMP temp file, records it for deletion, and substitutes $Name
	/// plus the prefix with the escaped path, with backslashes doubled.
	/// </summary>
	private void LayoutImageName(
		Template	layout,
		string		prefix,
		ArrayList	temp_list,
		string		image_name,
		ResLoad		loader) {
		//
		// Retrieves and subs a stand-along image by file name.
		//
		Bitmap aImage= loader.LoadImage(RPath+RName+"|"+image_name);
		string gTempFile= System.IO.Path.GetTempFileName();
		temp_list.Add(gTempFile);
		aImage.Save(gTempFile,
			System.Drawing.Imaging.ImageFormat.Bmp);
		layout.SubToken("$Name"+prefix,
			CanvasEscape.Out(gTempFile).Replace("\\","\\\\"));
		aImage.Dispose();
		}
	/// <summary>
	/// The string must hold exactly four comma-separated integers. Any other count, or a failed
	/// conversion, is caught and the frame returned as built so far: Rectangle.Empty, or with only
	/// the fields set before the failure.
	/// </summary>
	private Rectangle GetFrameArea(string t) {
		//
		// Build a rectangle from x,y,w,h
		//
		Rectangle aFrame= Rectangle.Empty;
		try {
			string[] b= t.Split(new Char[] { ',' });
			if(b.Length == 4) {
				aFrame.X= Convert.ToInt32(b[0]);
				aFrame.Y= Convert.ToInt32(b[1]);
				aFrame.Width= Convert.ToInt32(b[2]);
				aFrame.Height= Convert.ToInt32(b[3]);
				}
			else {
				throw new Exception("Invalid format");
				}
			} catch {}
		return aFrame;
		}
	/// <summary>
	/// Substitutes $Image plus the prefix with a full image directive of the form
	/// x,y,w,h,path,false, using the fitted rectangle from ImageInFrame.
	/// </summary>
	private void LayoutImage(
		Template	layout,
		string		prefix,
		ArrayList	temp_list,
		string		image_name,
		ResLoad		loader,
		Rectangle	image_frame) {
		//
		// Retrieves and subs a stand-along image by file name.
		//
		// The image is fitted into the frame, keeping its aspect
		// ratio, and centred there.
		//
		Bitmap aImage= loader.LoadImage(RPath+RName+"|"+image_name);
		Rectangle cPage= ImageInFrame(aImage,image_frame);
		string gTempFile= System.IO.Path.GetTempFileName();
		temp_list.Add(gTempFile);
		aImage.Save(gTempFile,
			System.Drawing.Imaging.ImageFormat.Bmp);
		layout.SubToken("$Image"+prefix,
			"\\{Image,"+
			cPage.X.ToString()+","+
			cPage.Y.ToString()+","+
			cPage.Width.ToString()+","+
			cPage.Height.ToString()+","+
			CanvasEscape.Out(gTempFile).Replace("\\","\\\\")+
			",false\\}");
		aImage.Dispose();
		}
	/// <summary>
	/// Fits the bitmap inside the frame, keeping its aspect ratio, and centres it. A 400x200 image
	/// in frame 0,0,1000,1000 has aspect 2 against 1, so it is width-bound: 1000 wide, 1000*200/400
	/// = 500 high, placed at 0,250. The integer arithmetic truncates fractions.
	/// </summary>
	private Rectangle ImageInFrame(Bitmap b, Rectangle r) {
		float bAspect= (float)b.Width / (float)b.Height;
		float rAspect= (float)r.Width / (float)r.Height;
		int iX, iY, iW, iH;
		if(bAspect > rAspect) {
			iW= r.Width;
			iH= (r.Width * b.Height) / b.Width;
			}
		else {
			iW= (r.Height * b.Width) / b.Height;
			iH= r.Height;
			}
		iX= r.X + ((r.Width - iW) / 2);
		iY= r.Y + ((r.Height - iH) / 2);
		return new Rectangle(iX,iY,iW,iH);
		}
	private Graph MakeTheGraph(string gname,
		Packet d_person,Packet d_in,Packet d_out,Packet d_opt_print) {
		//
		// Frequently, graphs are situation-dependent. We set up the
		// basic graphs here.
		//
		return MakeTheGraph(gname,d_person,d_in,d_out,d_opt_print,null);
		}
	/// <summary>
	/// Builds the graph parameters from the name, an optional "Layout" plus name option, and Theme
	/// 1. Values in p are imported last. Graph loading is handed to BaseGraphLoad with RPath and
	/// "RothGraph", and the tag starts as the graph name.
	/// </summary>
	private Graph MakeTheGraph(string gname,
		Packet d_person,Packet d_in,Packet d_out,Packet d_opt_print,
		Packet p) {
		//
		// This overload takes the layout from the current print options,
		// using a name base of "Layout"+gname
		//
		Graph aGraph= new Graph();
		aGraph.Tag= gname;
		Packet t= new Packet();
		t["Graph"]= gname;
		if(d_opt_print.TestValue("Layout"+gname)) {
			t["Layout"]= d_opt_print.GetString("Layout"+gname);
			}
		t["Theme"]= 1;
		if(p!=null) t.Import(p);
		Library.BaseGraphLoad.Invoke(
			RPath,"RothGraph",
			d_person,d_in,d_out,t,aGraph);
		return aGraph;
		}
	/// <summary>
	/// Renders the graph at 512x384 into a BMP temp file. It registers $GraphFile plus tag with the
	/// escaped path and $GraphText plus tag with the graph's description, so each tag must be
	/// unique within one print.
	/// </summary>
	private void DrawTheGraph(Graph the_graph,
		Template layout,ArrayList tfile) {
		//
		// Prints and draws a graph from a standard location in
		// the temporary path.
		//
		string tName= System.IO.Path.GetTempFileName();
		tfile.Add(tName);
		Bitmap gImage= the_graph.Draw(512,384);
		gImage.Save(tName,
			System.Drawing.Imaging.ImageFormat.Bmp);
		gImage.Dispose();
		string gUnique= (string)the_graph.Tag;
		layout.SubToken("$GraphFile"+gUnique,
			CanvasEscape.Out(tName).Replace("\\","\\\\"));
		layout.SubToken("$GraphText"+gUnique,
			the_graph.Description);
		}
	/// <summary>
	/// With the flag set, the text is wrapped in bold and colour directives, then bold is reset to
	/// false and the colour to 0,0,0. With the flag clear, the text is returned unchanged.
	/// </summary>
	private string FocusValue(string t, bool f, Color c) {
		string aResult= string.Empty;
		if(f) {
			aResult+="\\{FontBold,true\\} \\{ColorOfText,"
				+c.R.ToString()+","
				+c.G.ToString()+","
				+c.B.ToString()+"\\} ";
			}
		aResult += t;
		if(f) {
			aResult += " \\{FontBold,false\\} \\{ColorOfText,0,0,0\\}";
			}
		return aResult;
		}
	/// <summary>
	/// One row per ledger age, with the calendar year, offset and client income columns, then the
	/// spouse columns or empty cells, then the total income. A blank entry follows every tenth row.
	/// </summary>
	private void DetailIncome(
		Template layout,
		string table,
		Packet data_ledger,
		int age_start, int age_stop) {
		//
		Packet data_client= data_ledger.GetPacket("Client");
		//
		bool fSpouse= false;
		Packet data_spouse= new Packet();
		// CONDITIONAL SKIP
		if(data_ledger.TestValue("Spouse")) {
			fSpouse= true;
			data_spouse= data_ledger.GetPacket("Spouse");
			}
		//
		// Sub-DetailIncome
		//
		int xYearStart= System.DateTime.Today.Year;
		layout.TableClear();
		for(int x= age_start; x < age_stop; x++) {
			int xx= x - age_start + 1;
			int xxYear= xYearStart + xx - 1;
			string Xline= string.Empty;
			Xline += xxYear.ToString();
			Xline= Xline+"~"+(xx).ToString();
			// The age cell counts from the client's own AgeStart, not from the ledger index x.
			Xline= Xline+"~"+(data_client.GetInt32("AgeStart")
				+ xx - 1).ToString();
			Xline= Xline+"~"+FormDollar(
				data_client.GetDecimal("Security",x));
			Xline= Xline+"~"+FormDollar(
				data_client.GetDecimal("Benefit",x));
			Xline= Xline+"~"+FormDollar(
				data_client.GetDecimal("Salary",x));
			Xline= Xline+"~"+FormDollar(
				data_client.GetDecimal("Annuity",x));
			Xline= Xline+"~"+FormDollar(
				data_client.GetDecimal("Other",x));
			Xline= Xline+"~"+FormDollar(
				data_client.GetDecimal("Total",x));

			// SKIP CONDITIONAL
			if(fSpouse) {
				Xline= Xline+"~"+(data_spouse.GetInt32("AgeStart")
					+ xx - 1).ToString();
				Xline= Xline+"~"+FormDollar(
					data_spouse.GetDecimal("Security",x));
				Xline= Xline+"~"+FormDollar(
					data_spouse.GetDecimal("Benefit",x));
				Xline= Xline+"~"+FormDollar(
					data_spouse.GetDecimal("Salary",x));
				Xline= Xline+"~"+FormDollar(
					data_spouse.GetDecimal("Annuity",x));
				Xline= Xline+"~"+FormDollar(
					data_spouse.GetDecimal("Other",x));
				Xline= Xline+"~"+FormDollar(
					data_spouse.GetDecimal("Total",x));
				}
			else {
				// Seven empty cells stand in for the seven spouse columns, so the total stays in
				// the same column.
				Xline += "~~~~~~~";
				}

			// Sum
			Xline= Xline+"~"+(TextForm.SetDollar(
				data_ledger.GetDecimal("Income",x),0));

			// Entry and cleanup
			layout.TableEntry(Xline);

			// Breaks every ten rows
			if(xx > 0) 
				if((xx % 10)==0)
					layout.TableEntry(string.Empty);
			}
		layout.DoTable(table);
		}
	/// <summary>
	/// One row per ledger age. Each account group (saving, deposit, annuity, plan, Roth, stock)
	/// writes its cells, or the same number of empty ones when the group is absent, so later
	/// columns keep their position. Sums follow at the end, with a blank entry after every tenth
	/// row.
	/// </summary>
	private void DetailAsset(
		Template layout,
		string table,
		Packet data_ledger,
		int age_start, int age_stop) {
		//
		// Sub-DetailAsset
		//
		int xYearStart= System.DateTime.Today.Year;
		layout.TableClear();
		for(int x= age_start; x < age_stop; x++) {
			int xx= x - age_start + 1;
			int xxYear= xYearStart + xx - 1;
			string Xline= string.Empty;
			Xline +=xxYear.ToString();
			Xline= Xline+"~"+(xx).ToString();
			Xline= Xline+"~"+x.ToString();
			// Savings Account ---
			if(data_ledger.TestValue("Saving")) {
			Packet sSaving= data_ledger.GetPacket("Saving");
			Xline= Xline+"~"+FormDollar(
				sSaving.GetDecimal("Vest",x));
			Xline= Xline+"~"+FormDollar(
				sSaving.GetDecimal("Deposit",x));
			Xline= Xline+"~"+FormDollar(
				sSaving.GetDecimal("Withdrawal",x));
			Xline= Xline+"~"+FormDollar(
				sSaving.GetDecimal("Interest",x));
			Xline= Xline+"~"+FormDollar(
				sSaving.GetDecimal("Balance",x));
				}
			else {
		Xline += "~~~~~";
				}
			// Investments ---
			if(data_ledger.TestValue("Deposit")) {
			Packet sDeposit= data_ledger.GetPacket("Deposit");
			Xline= Xline+"~"+FormDollar(
				sDeposit.GetDecimal("Vest",x));
			Xline= Xline+"~"+FormDollar(
				sDeposit.GetDecimal("Deposit",x));
			Xline= Xline+"~"+FormDollar(
				sDeposit.GetDecimal("Withdrawal",x));
			Xline= Xline+"~"+FormDollar(
				sDeposit.GetDecimal("Interest",x));
			Xline= Xline+"~"+FormDollar(
				sDeposit.GetDecimal("Balance",x));
				}
			else {
		Xline += "~~~~~";
				}
			// Annuities ---
			if(data_ledger.TestValue("Annuity")) {
			Packet sAnnuity= data_ledger.GetPacket("Annuity");
			Xline= Xline+"~"+FormDollar(
				sAnnuity.GetDecimal("Vest",x));
			Xline= Xline+"~"+FormDollar(
				sAnnuity.GetDecimal("Deposit",x));
			Xline= Xline+"~"+FormDollar(
				sAnnuity.GetDecimal("Withdrawal",x));
			Xline= Xline+"~"+FormDollar(
				sAnnuity.GetDecimal("Interest",x));
			Xline= Xline+"~"+FormDollar(
				sAnnuity.GetDecimal("Balance",x));
				}
			else {
		Xline += "~~~~~";
				}
			// Qualified-Traditional ---
			if(data_ledger.TestValue("Plan")) {
			Packet sPlan= data_ledger.GetPacket("Plan");
			Xline= Xline+"~"+FormDollar(
				sPlan.GetDecimal("Conversion",x));
			Xline= Xline+"~"+FormDollar(
				sPlan.GetDecimal("Vest",x));
			Xline= Xline+"~"+FormDollar(
				sPlan.GetDecimal("Deposit",x));
			Xline= Xline+"~"+FormDollar(
				sPlan.GetDecimal("Withdrawal",x));
			Xline= Xline+"~"+FormDollar(
				sPlan.GetDecimal("Interest",x));
			Xline= Xline+"~"+FormDollar(
				sPlan.GetDecimal("Gross",x));
			Xline= Xline+"~"+FormDollar(
				sPlan.GetDecimal("Due",x));
			Xline= Xline+"~"+FormDollar(
				sPlan.GetDecimal("Balance",x));
				}
			else {
		// The plan group has eight columns, so eight empty cells replace it.
		Xline += "~~~~~~~~";
				}
			// Qualified-Roth ---
			if(data_ledger.TestValue("Roth")) {
			Packet sRoth= data_ledger.GetPacket("Roth");
			Xline= Xline+"~"+FormDollar(
				sRoth.GetDecimal("Vest",x));
			Xline= Xline+"~"+FormDollar(
				sRoth.GetDecimal("Deposit",x));
			Xline= Xline+"~"+FormDollar(
				sRoth.GetDecimal("Withdrawal",x));
			Xline= Xline+"~"+FormDollar(
				sRoth.GetDecimal("Interest",x));
			Xline= Xline+"~"+FormDollar(
				sRoth.GetDecimal("Balance",x));
				}
			else {
		Xline += "~~~~~";
				}
			// Equity ---
			if(data_ledger.TestValue("Stock")) {
			Packet sStock= data_ledger.GetPacket("Stock");
			Xline= Xline+"~"+FormDollar(
				sStock.GetDecimal("Vest",x));
			Xline= Xline+"~"+FormDollar(
				sStock.GetDecimal("Deposit",x));
			Xline= Xline+"~"+FormDollar(
				sStock.GetDecimal("Withdrawal",x));
			Xline= Xline+"~"+FormDollar(
				sStock.GetDecimal("Interest",x));
			Xline= Xline+"~"+FormDollar(
				sStock.GetDecimal("Balance",x));
				}
			else {
		Xline += "~~~~~";
				}

			// Sum
			Xline= Xline+"~"+(TextForm.SetDollar(
				data_ledger.GetDecimal("Invest",x),0));
			Xline= Xline+"~"+(TextForm.SetDollar(
				data_ledger.GetDecimal("Withdrawal",x),0));
			Xline= Xline+"~"+(TextForm.SetDollar(
				data_ledger.GetDecimal("Balance",x),0));

			// Entry and cleanup
			layout.TableEntry(Xline);

			// Breaks every ten rows
			if(xx > 0) 
				if((xx % 10)==0)
					layout.TableEntry(string.Empty);
			}
		layout.DoTable(table);
		}
	/// <summary>
	/// One row per age with home increase and value, then mortgage and credit groups or empty
	/// cells, then totals. A blank entry follows every tenth row.
	/// </summary>
	private void DetailHome(
		Template layout,
		string table,
		Packet data_ledger,
		int age_start, int age_stop) {
		//
		Packet data_home= data_ledger.GetPacket("Home");
		//
		// Sub-DetailHome
		//
		int xYearStart= System.DateTime.Today.Year;
		layout.TableClear();
		for(int x= age_start; x < age_stop; x++) {
			int xx= x - age_start + 1;
			int xxYear= xYearStart + xx - 1;
			string Xline= string.Empty;
			Xline +=xxYear.ToString();
			Xline= Xline+"~"+(xx).ToString();
			Xline= Xline+"~"+x.ToString();
			//
			Xline= Xline+"~"+FormDollar(
				data_home.GetDecimal("Increase",(x)));
			Xline= Xline+"~"+FormDollar(
				data_home.GetDecimal("Value",(x)));

			// CONDITIONAL SKIP
			if(data_home.TestValue("Mortgage")) {
				Packet data_mort= data_home.GetPacket("Mortgage");
				// Mortgage and credit arrays are read by year offset from zero (xx-1), while the
				// home values are read by age x.
				Xline= Xline+"~"+FormDollar(
					data_mort.GetDecimal("Interest",(xx-1)));
				Xline= Xline+"~"+FormDollar(
					data_mort.GetDecimal("Payment",(xx-1)));
				Xline= Xline+"~"+FormDollar(
					data_mort.GetDecimal("Balance",(xx-1)));
				}
			else {
				Xline += "~~~";
				}

			// CONDITIONAL SKIP
			if(data_home.TestValue("Credit")) {
				Packet data_cred= data_home.GetPacket("Credit");
				Xline= Xline+"~"+FormDollar(
					data_cred.GetDecimal("Loan",(xx-1)));
				Xline= Xline+"~"+FormDollar(
					data_cred.GetDecimal("Interest",(xx-1)));
				Xline= Xline+"~"+FormDollar(
					data_cred.GetDecimal("Payment",(xx-1)));
				Xline= Xline+"~"+FormDollar(
					data_cred.GetDecimal("Balance",(xx-1)));
				}
			else {
				Xline += "~~~~";
				}

			// background tabulations
			Xline= Xline+"~"+FormDollar(
				data_home.GetDecimal("TotalInterest",x));
			Xline= Xline+"~"+FormDollar(
				data_home.GetDecimal("TotalPayment",x));
			Xline= Xline+"~"+FormDollar(
				data_home.GetDecimal("TotalBalance",x));

			// Entry and cleanup
			layout.TableEntry(Xline);

			// Breaks every ten rows
			if(xx > 0) 
				if((xx % 10)==0)
					layout.TableEntry(string.Empty);
			}
		layout.DoTable(table);
		}
	//
	// DetailTax
	//
	private void DetailTax(
		Template layout,
		string table,
		Packet data_ledger,
		int age_start, int age_stop,
		string[] text_status) {
		//
		// Sub-DetailTax
		//
		int xYearStart= System.DateTime.Today.Year;
		layout.TableClear();
		for(int x= age_start; x < age_stop; x++) {
			int xx= x - age_start + 1;
			int xxYear= xYearStart + xx - 1;
			string Xline= string.Empty;
			Xline +=xxYear.ToString();
			Xline= Xline+"~"+(xx).ToString();
			Xline= Xline+"~"+x.ToString();
			// The ledger's Status integer indexes the text_status array passed in from DoPrint.
			Xline= Xline+"~"
				+text_status[data_ledger.GetInt32("Status",x)];
			Xline= Xline+"~"
				+data_ledger.GetInt32("Exempt",x).ToString();
			Xline= Xline+"~"
				+TextForm.SetDollar(
				data_ledger.GetDecimal("Adjusted",x),0);
			Xline= Xline+"~"
				+TextForm.SetDollar(
				data_ledger.GetDecimal("Taxable",x),0);
			Xline= Xline+"~"
				+TextForm.SetDollar(
				data_ledger.GetDecimal("Due",x),0);
			Xline= Xline+"~"
				+TextForm.SetDollar(
				data_ledger.GetDecimal("Net",x),0);
			// Entry and cleanup
			layout.TableEntry(Xline);
			// Breaks every ten rows
			if(xx > 0) 
				if((xx % 10)==0)
					layout.TableEntry(string.Empty);
			}
		layout.DoTable(table);
		}
	/// <summary>
	/// Builds the year table for a single conversion, taken by index from the ledger's Conversion
	/// array.
	/// </summary>
	private void DetailRoth(
		Template layout,
		string table,
		Packet data_ledger,
		int age_start, int age_stop,
		int index) {
		//
		Packet data_roth= data_ledger.GetPacket("Conversion",index);
		//
		// Sub-DetailRoth
		//
		int xYearStart= System.DateTime.Today.Year;
		layout.TableClear();
		for(int x= age_start; x < age_stop; x++) {
			int xx= x - age_start + 1;
			int xxYear= xYearStart + xx - 1;
			string Xline= string.Empty;
			Xline +=xxYear.ToString();
			Xline= Xline+"~"+(xx).ToString();
			Xline= Xline+"~"+x.ToString();
			Xline= Xline+"~"
				+FormDollar(
					data_roth.GetDecimal(
						"Interest",x));
			Xline= Xline+"~"
				+FormDollar(
					data_roth.GetDecimal(
						"Withdrawal",x));
			Xline= Xline+"~"
				+FormDollar(
					data_roth.GetDecimal(
						"Income",x));
			Xline= Xline+"~"
				+FormDollar(
					data_roth.GetDecimal(
						"Balance",x));
			// CONDITIONAL SKIP
			if(data_roth.GetDecimal("NewGross",x) > 0) {
	Xline= Xline+"~"
		+FormDollar(
			data_roth.GetDecimal(
				"NewGross",x));
	Xline= Xline+"~"
		+FormDollar(
			data_roth.GetDecimal(
				"NewDue",x));
				}
			else {
Xline +="~~";
				}
			// Entry and cleanup
			layout.TableEntry(Xline);
			// Breaks every ten rows
			if(xx > 0) 
				if((xx % 10)==0)
					layout.TableEntry(string.Empty);
			}
		// The table name gets the index plus 1, so index 0 fills "DetailRoth1".
		layout.DoTable(table+(index+1).ToString());
		}
	/// <summary>
	/// Zero prints as an empty cell. Any other value goes through SetReal with no decimals.
	/// </summary>
	private string FormDollar(decimal n) {
		string Xdollar= string.Empty;
		if(n!=0) {
			Xdollar= TextForm.SetReal(n,0);
			}
		return Xdollar;
		}
	}
}
