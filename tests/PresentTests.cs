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
		static readonly string RPath = Path.GetDirectoryName(new Uri(typeof(PresentTests).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar;

		static T Find<T>(Control root, string name) where T : Control
		{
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
				if (!next.Enabled)
					return pages;
				next.PerformClick();
			}
		}

		[Fact]
		public void J40_TaxBracket_SetupOnARothCalcResult()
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
				din["ClientSalaryIncome", a] = (a < 62) ? 90000m : (a < 65) ? 40000m : 0m;
				din["ClientSecurityIncome", a] = (a < 66) ? 0m : 24000m;
			}
			Packet dout = new Packet();
			BaseCalcLoad.Invoke(RPath, "RothCalc", person, din, dout, "Values");
			Packet before = dout.GetPacket("Before");
			Assert.True(before.GetDecimal("Tax", 62) > 0m);
			Assert.True(before.GetDecimal("Tax", 60) > before.GetDecimal("Tax", 62));

			FormShow show = new FormShow();
			show.RPath = RPath;
			show.TheShow.FileIn(RPath + "TaxBracket.NETPresent");
			show.DataBank.Import(person);
			show.DataBank.Import(din);
			show.DataBank.Import(dout);
			List<string> pages = null;
			show.Shown += delegate { pages = Walk(show); show.DialogResult = DialogResult.OK; };
			Assert.Equal(DialogResult.OK, show.DoShow());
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
	}
}
