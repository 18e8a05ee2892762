/*
 * Runs the built calculators and show files by name from the test assembly's folder, then opens
 * FormShow presentations over the results. A handler, either on Shown or passed to the rig's
 * Expect, reads every page through Walk and then sets DialogResult, which closes the modal show
 * and lets DoShow or the button click return. The assertions then check the show's data bank, the
 * pages read, and what the rig keeps with the case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Library;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Presentations as the program plays them: the TaxBracket show over a RothCalc result, the
	/// Estimate buttons through the LifeExpQuiz show, and the tutorial from the Help menu.
	/// </summary>
	[Collection("Forms")]
	public class PresentTests
	{
		/// <summary>
		/// CodeBase is a URI, so it goes through Uri to get a local path; the trailing separator
		/// lets file names be appended directly.
		/// </summary>
		static readonly string RPath = Path.GetDirectoryName(new Uri(typeof(PresentTests).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar;

		static T Find<T>(Control root, string name) where T : Control
		{
			// Indexing [0] throws when no control has the name, which fails the test at once.
			return (T)root.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Every page of an open show as its window shows it (title, texts, [image] or [blank]
		/// for each picture), turned with Next.
		/// </summary>
		static List<string> Walk(FormShow show)
		{
			List<string> pages = new List<string>();
			Button next = Find<Button>(show, "PushNext");
			while (true)
			{
				StringBuilder page = new StringBuilder(Find<Label>(show, "LabelTitle").Text);
				foreach (Control c in Find<Panel>(show, "PanelPage").Controls)
				{
					if (c is PictureBox)
						page.Append("\n[" + ((((PictureBox)c).Image == null) ? "blank" : "image") + "]");
					else
						page.Append("\n" + c.Text);
				}
				pages.Add(page.ToString());
				// Next is checked before the click, so the last page is added exactly once and the
				// loop ends there.
				if (!next.Enabled)
					return pages;
				next.PerformClick();
			}
		}

		[Fact]
		public void TaxBracket_SetupOnARothCalcResult()
		{
			// A single client of 60 with wages falling at 62 and ending at 65, social security from 66 and a 500,000 IRA.
			Packet person = new Packet();
			person["ClientName"] = " Ann Lee ";
			person["AgentName"] = "Bo Agent";
			person["ClientAge"] = 60;
			person["ClientLifeExpAge"] = 90;
			Packet din = new Packet();
			din["HasSpouse"] = false;
			din["HasClientSalary"] = true;
			din["HasClientSecurity"] = true;
			din["HasPlan"] = true;
			din["PlanValue"] = 500000m;
			din["PlanRate"] = 5m;
			for (int a = 60; a < 90; a++)
			{
				// Wages are 90,000 before 62, 40,000 from 62 to 64 and nothing from 65; social
				// security is 24,000 from 66.
				din["ClientSalaryIncome", a] = (a < 62) ? 90000m : (a < 65) ? 40000m : 0m;
				din["ClientSecurityIncome", a] = (a < 66) ? 0m : 24000m;
			}
			Packet dout = new Packet();
			BaseCalcLoad.Invoke(RPath, "RothCalc", person, din, dout, "Values");
			Packet before = dout.GetPacket("Before");
			Assert.True(before.GetDecimal("Tax", 62) > 0m);
			// The wage drop at 62 must lower the tax, so TaxIncrease below is a negative
			// difference.
			Assert.True(before.GetDecimal("Tax", 60) > before.GetDecimal("Tax", 62));

			FormShow show = new FormShow();
			show.RPath = RPath;
			show.TheShow.FileIn(RPath + "TaxBracket.NETPresent");
			show.DataBank.Import(person);
			show.DataBank.Import(din);
			show.DataBank.Import(dout);
			List<string> pages = null;
			// Walk runs once the window is visible; setting DialogResult closes it, and DoShow
			// returns OK.
			show.Shown += delegate { pages = Walk(show); show.DialogResult = DialogResult.OK; };
			Assert.Equal(DialogResult.OK, show.DoShow());
			// Output runs after the show closes and fills the bank checked below.
			show.Output(null, new InitFile(), 1f);

			// This year's figures are those of the client's age, the later ones two years on.
			Packet bank = show.DataBank;
			Assert.Equal("Single", bank.GetString("FilingStatus"));
			Assert.Equal(TextForm.SetDollar(before.GetDecimal("Tax", 60), 0), bank.GetString("Tax2010"));
			Assert.Equal(TextForm.SetPercent(before.GetDecimal("Bracket", 60), 2), bank.GetString("TaxBracket2010"));
			Assert.Equal(TextForm.SetDollar(before.GetDecimal("Tax", 62), 0), bank.GetString("Tax2011"));
			Assert.Equal(TextForm.SetDollar(before.GetDecimal("Tax", 62) - before.GetDecimal("Tax", 60), 0), bank.GetString("TaxIncrease"));
			Assert.Equal(3, pages.Count);
			Assert.Contains("Prepared for Ann Lee by Bo Agent.", pages[0]);
			Assert.Contains("Federal income tax: " + bank.GetString("Tax2010"), pages[0]);
			Assert.Contains("[image]", pages[1]);
			Assert.Contains("[image]", pages[2]);
			foreach (string page in pages)
				Assert.DoesNotMatch(@"\$[A-Za-z]", page);
			Assert.Throws<Exception>(() => new TaxBracket.TaxBracket().DoModule(bank, "setup"));
		}

		[Fact]
		public void PresentationTab_StartsTheTaxBracketShow()
		{
			Packet person = new Packet();
			person["AgentNameLast"] = "Agent";
			person["ClientNameFirst"] = "Ben";
			person["ClientNameLast"] = "Cole";
			person["ClientAge"] = 60;
			person["ClientLifeExpAge"] = 85;
			Packet din = new Packet();
			din["HasClientSalary"] = true;
			for (int a = 60; a < 65; a++)
				din["ClientSalaryIncome", a] = 70000m;
			din["HasPlan"] = true;
			din["PlanValue"] = 300000m;
			din["PlanRate"] = 5m;
			using (FormRig r = new FormRig(BaseFormMode.PlugIn, null, null, person, din))
			{
				r.Page("PagePresent");
				RadioButton radio = r.Get<RadioButton>("RadioPresent0");
				Assert.True(radio.Visible);
				Assert.Equal("Tax Bracket Review", radio.Text);
				// Only the first presentation's button is shown here.
				Assert.False(r.Get<RadioButton>("RadioPresent1").Visible);
				List<string> pages = null;
				r.Expect<FormShow>(d => { pages = Walk(d); d.DialogResult = DialogResult.OK; });
				r.Click("PushPresentStart");
				Assert.Empty(r.Messages);
				// The expected tax is read from the result the rig computed for the case.
				string tax = TextForm.SetDollar(r.Data("DataOut").GetPacket("Before").GetDecimal("Tax", 60), 0);
				Assert.Contains("Prepared for Ben Cole by Agent.\nFiling status: Single", pages[0]);
				Assert.Contains("Federal income tax: " + tax, pages[0]);
				Assert.Contains("[image]", pages[2]);
				// The show's bank is not kept with the case.
				Assert.False(r.Data("DataOut").TestValue("Tax2010"));
			}
		}

		[Fact]
		public void Estimate_FillsTheDeathAgeForClientAndSpouse()
		{
			using (FormRig r = new FormRig())
			{
				r.Type("TextClientNameFirst", "Al");
				r.Type("TextClientNameLast", "Lee");
				r.Type("TextClientAge", "65");
				r.Get<RadioButton>("RadioClientSexMale").Checked = true;
				List<string> pages = null;
				r.Expect<FormShow>(d => { pages = Walk(d); d.DialogResult = DialogResult.OK; });
				r.Click("PushClientEstimate");
				// US period life table 2014: 18.0 more years for a man of 65, 23.0 for a woman of 62.
				Assert.Equal("83", r.Text("TextClientDeath"));
				Assert.Contains("Al Lee", pages[0]);
				Assert.Contains("a man of age 65 can expect to live 18.0 more years, that is to about age 83.", pages[0]);

				r.Check("CheckHasSpouse", true);
				r.Get<ComboBox>("DropTaxStatus").SelectedIndex = 1;
				r.Type("TextSpouseNameFirst", "Bea");
				r.Type("TextSpouseAge", "62");
				r.Get<RadioButton>("RadioSpouseSexFemale").Checked = true;
				// 62 plus 23.0 years gives the expected 85.
				r.Expect<FormShow>(d => d.DialogResult = DialogResult.OK);
				r.Click("PushSpouseEstimate");
				Assert.Equal("85", r.Text("TextSpouseDeath"));
				// Cancel leaves the box as it is.
				r.Type("TextSpouseDeath", "90");
				r.Expect<FormShow>(d => d.DialogResult = DialogResult.Cancel);
				r.Click("PushSpouseEstimate");
				Assert.Equal("90", r.Text("TextSpouseDeath"));

				// The answers are kept with the case, without the keys the form sent.
				Assert.Null(r.Pull());
				Packet client = r.Data("DataPerson").GetPacket("ClientLifeExpQuiz");
				Assert.Equal(83, client.GetInt32("LifeExpCalcAge"));
				// The quiz packet keeps its own answers but not the age the form passed in.
				Assert.False(client.TestValue("ClientAge"));
				Assert.Equal(85, r.Data("DataIn").GetPacket("SpouseLifeExpQuiz").GetInt32("LifeExpCalcAge"));
				Assert.Empty(r.Messages);
			}
		}

		[Fact]
		public void Tutorial_OnceAfterTheFirstStartAndFromTheHelpMenu()
		{
			using (FormRig r = new FormRig())
			{
				List<string> first = null;
				List<string> again = null;
				// The token asks for the tutorial on activation. Two activations with one expected
				// show check that it plays once and that the token is then removed.
				r.Get<InitFile>("Init").TokenSet("AutoTutorial", true);
				r.Expect<FormShow>(d => { first = Walk(d); d.DialogResult = DialogResult.OK; });
				r.Handler("RothForm_Activated");
				r.Handler("RothForm_Activated");
				Assert.False(r.Get<InitFile>("Init").Exists("AutoTutorial"));
				r.Expect<FormShow>(d => { again = Walk(d); d.DialogResult = DialogResult.Cancel; });
				r.Get<MenuItem>("MainHelpTutorial").PerformClick();
				// Lets queued window messages run, so the menu's show has opened and closed before
				// the checks.
				Application.DoEvents();

				Assert.Equal(new string[] { "Welcome", "Advisor", "Client", "Family", "Income", "Before", "Roth", "Preview and Presentation" },
					first.ConvertAll(p => p.Split('\n')[0]).ToArray());
				foreach (string page in first)
					Assert.True(page.Split('\n').Length >= 3);
				// The Help menu plays the same pages as the automatic start.
				Assert.Equal(first, again);
				Assert.Empty(r.Messages);
			}
		}
	}
}
