using System;
using System.Drawing;
using System.Windows.Forms;
using Library;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Internet update and the first start, behind the licence check.
	/// </summary>
	[Collection("Forms")]
	public class UpdateTests
	{
		// The last update -1 (none for this copy), 0 (ask now), or so many days ago, with the delay
		// the program ships: "DayCount=30".
		[Theory]
		[InlineData(-1, UpdateAction.Never)]
		[InlineData(0, UpdateAction.Ask)]
		[InlineData(29, UpdateAction.None)]
		[InlineData(31, UpdateAction.Ask)]
		public void UpdateTestAnswersByTheLastUpdate(int days_ago, UpdateAction action)
		{
			long last = days_ago <= 0 ? days_ago : DateTime.Now.AddDays(-days_ago).Ticks;
			string next;
			Assert.Equal(action, AppUpdate.UpdateTest("DayCount=30", last, out next));
			DateTime due = DateTime.Today.AddDays(days_ago == 0 ? 0 : 30 - days_ago);
			Assert.Equal(days_ago < 0 ? "" : "Next internet update: " + due.ToShortDateString(), next);
		}

		// The first start of a build queues the tutorial, once per build.
		[Fact]
		public void StartUpRunsOncePerBuild()
		{
			Packet info = new Packet();
			info["ServiceGate"] = "UpdateTests";
			info["UpdateBuild"] = "One";
			try
			{
				Assert.True(StartUp.Run(null, "", info, new InitFile()));
				Assert.False(StartUp.Run(null, "", info, new InitFile()));
				info["UpdateBuild"] = "Two";
				Assert.True(StartUp.Run(null, "", info, new InitFile()));
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree("Software\\UpdateTests", false);
			}
		}

		// File > Internet Update asks; Yes closes the form with Ignore and the host runs the
		// update, which the service refuses for a copy it has not registered: its message shows in
		// the update error. The form's own update (at start, and the licence error's Connect) meets
		// the same refusal. No update time is stored.
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void InternetUpdateOfACopyNotRegisteredIsRefused(bool yes)
		{
			using (StandIn service = new StandIn())
			using (FormRig r = new FormRig())
			{
				r.F.Info["ServiceURL"] = service.Url;
				r.Set("ServiceURL", service.Url);
				string gate = r.Get<string>("ServiceGate"), build = r.Get<string>("UpdateBuild");
				long last = AppUpdate.LastGet(gate, build);
				r.Expect<FormUpdateAsk>(f => ((Button)f.Controls[yes ? "PushYes" : "PushNo"]).PerformClick());
				r.Get<MenuItem>("MainFileUpdate").PerformClick();
				Assert.Equal(yes ? DialogResult.Ignore : DialogResult.None, r.F.DialogResult);
				if (!yes) return;
				string[] shown = new string[2];
				for (int i = 0; i < 2; i++)
				{
					int n = i;
					r.Expect<FormChoice>(f =>
					{
						shown[n] = f.Controls["LabelMessage"].Text;
						((Button)f.Controls["Push1"]).PerformClick();
					});
				}
				global::RothForm.Program.InternetUpdate(r.F, r.F);
				Assert.False((bool)r.Call("DoInternetUpdate", r.F));
				Assert.Contains(ServiceStub.Service.UpdateRefusal, shown[0]);
				Assert.Contains(ServiceStub.Service.UpdateRefusal, shown[1]);
				Assert.Equal(last, AppUpdate.LastGet(gate, build));
			}
		}

		// A registration that ends within a month opens the About box, with its warning, on
		// the first activation only.
		[Theory]
		[InlineData(20, true)]
		[InlineData(40, false)]
		public void AboutWarnsAtStartOfARegistrationNearItsEnd(int days_left, bool warn)
		{
			using (FormRig r = new FormRig())
			{
				CredRecord rec = r.Get<CredRecord>("CRecord");
				Assert.True(rec.MarkupIn("<Credential Code=\"C-1\" DateOn=\"2020-01-01\" DateOff=\"" + DateTime.Today.AddDays(days_left).ToString("yyyy-MM-dd") + "\" Guid=\"G\"/>"));
				// What DoForm sets after the check
				r.Set("AutoExpire", Convert.ToDateTime(rec.date_off) < DateTime.Today.AddMonths(1));
				Color bubble = Color.Empty;
				if (warn) r.Expect<global::RothForm.FormAbout>(f =>
				{
					bubble = ((Bitmap)f.Controls.Find("PanelLogo", true)[0].BackgroundImage).GetPixel(266, 108);
					f.Close();
				});
				r.Call("RothForm_Activated", r.F, EventArgs.Empty);
				r.Call("RothForm_Activated", r.F, EventArgs.Empty);
				Assert.Equal(warn ? Color.FromKnownColor(KnownColor.Info).ToArgb() : Color.Empty.ToArgb(), bubble.ToArgb());
				Assert.Empty(r.Messages);
			}
		}
	}
}
