/*
 * Runs the same client case twice in one form, first with its modules computed locally and then,
 * after Remote, through a ServiceStub.Service started on a free loopback port, and requires the
 * two runs to give identical output. The compared output is the find and values markup, the PNG
 * bytes of four graphs, and every preview page. Each pass keeps its local results in an array that
 * the remote pass is checked against. A last test points the form at a listener that never answers
 * and checks the timeout path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Library;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The stand-in service on a free 127.0.0.1 port for the length of a test.
	/// </summary>
	public sealed class StandIn : IDisposable
	{
		/// <summary>
		/// Full service address on the port chosen below, used by Remote and the timeout test.
		/// </summary>
		public readonly string Url;
		readonly ServiceStub.Service service;

		public StandIn()
		{
			// Port 0 makes the system pick a free port. The listener is stopped before the service
			// binds that port, because two sockets cannot hold it at once.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			service = new ServiceStub.Service(port);
			service.Start();
			Url = "http://127.0.0.1:" + port + "/Service/Service.asmx";
		}

		public void Dispose()
		{
			// The using blocks in the tests call this even when an assertion fails, so the service
			// does not outlive its test.
			service.Stop();
		}
	}

	/// <summary>
	/// Modules through the web service (ModeModule 1): the form's calc, graphs and preview run on
	/// the stand-in and give what the same form gives running them here.
	/// </summary>
	[Collection("Forms")]
	public class ServiceTests
	{
		// A client of 60 with a 400,000 plan and 100,000 saved, the form running its modules here
		// until Remote points them at the service.
		static FormRig Case()
		{
			FormRig r = new FormRig();
			r.Type("TextAgentNameLast", "Agent");
			r.Type("TextClientNameFirst", "Ann");
			r.Type("TextClientNameLast", "Lee");
			r.Type("TextClientAge", "60");
			r.Check("CheckPlan", true);
			r.Type("TextPlanValue", "400000");
			r.Type("TextPlanRate", "6");
			r.Check("CheckSaving", true);
			r.Type("TextSavingValue", "100000");
			r.Type("TextSavingRate", "3");
			return r;
		}

		static void Remote(FormRig r, string url, int timeout)
		{
			// Switches a form that has already run locally to the service. The two Valid flags are
			// cleared so that the second pass starts from the same flags as the first.
			r.Set("p_mode", ProxyMode.Manual);
			r.Set("ServiceURL", url);
			r.Set("ServiceTimeout", timeout);
			r.Set("ValidValue", false);
			r.Set("ValidOutput", false);
		}

		static void AssertSameImage(Image a, Image b)
		{
			// The images are compared as PNG encodings byte for byte, so any pixel or size
			// difference fails.
			MemoryStream x = new MemoryStream(), y = new MemoryStream();
			a.Save(x, ImageFormat.Png);
			b.Save(y, ImageFormat.Png);
			Assert.True(x.ToArray().SequenceEqual(y.ToArray()));
		}

		// Find withdrawals ("FindWith") and the values ("Values").
		[Fact]
		public void CalcOnTheServiceGivesTheLocalFigures()
		{
			using (StandIn service = new StandIn())
			using (FormRig r = Case())
			{
				string[] local = new string[2];
				for (int remote = 0; remote < 2; remote++)
				{
					// Pass 0 is local and pass 1 is remote. Everything after this line is
					// identical for both passes.
					if (remote == 1) Remote(r, service.Url, 15000);
					// Handlers for the dialogs PushPlanFind opens. The view is edited at age 60 to
					// withdraw 50,000 at 60 and 80,000 at 75, then the next form is closed with
					// OK.
					r.Expect<global::RothForm.FormView>(v => FormRig.EditView(v, 60, new Dictionary<int, string> { { 60, "50,000" }, { 75, "80,000" } }));
					r.Expect<Form>(f => f.DialogResult = DialogResult.OK);
					r.Click("PushPlanFind");
					Assert.True((bool)r.Call("DoValue"));
					string find = r.Data("FindOut").MarkupOut("Out"), values = r.Data("DataOut").MarkupOut("Out");
					if (remote == 0)
					{
						// The local result must show a shortage at 75 and a positive total due, so
						// that the remote comparison is not between two empty results.
						Assert.True(r.Data("FindOut").GetPacket("Find").GetDecimal("Shortage", 75) > 0m);
						Assert.True(r.Data("DataOut").GetPacket("Before").GetDecimal("TotalDue") > 0m);
						local = new string[] { find, values };
					}
					else
					{
						Assert.Equal(local[0], find);
						Assert.Equal(local[1], values);
					}
				}
				// No message box may appear in either pass.
				Assert.Empty(r.Messages);
			}
		}

		// The income and balance graphs before and after.
		[Fact]
		public void GraphsOnTheServiceDrawAsTheLocalOnes()
		{
			string[] names = { "GraphIncomeBefore", "GraphIncomeAfter", "GraphBalanceBefore", "GraphBalanceAfter" };
			using (StandIn service = new StandIn())
			using (FormRig r = Case())
			{
				Bitmap[] local = new Bitmap[names.Length];
				for (int remote = 0; remote < 2; remote++)
				{
					if (remote == 1) Remote(r, service.Url, 15000);
					Assert.True((bool)r.Call("DoValue"));
					r.Call("DoGraphIncome");
					r.Call("DoGraphBalance");
					for (int i = 0; i < names.Length; i++)
					{
						Graph g = r.Get<Graph>(names[i]);
						// A graph with no description counts as not drawn.
						Assert.NotEqual("", g.Description);
						if (remote == 0) local[i] = g.Draw(400, 300);
						else AssertSameImage(local[i], g.Draw(400, 300));
					}
				}
				Assert.Empty(r.Messages);
			}
		}

		// The proposal's pages for the preview.
		[Fact]
		public void PrintOnTheServiceGivesTheLocalPages()
		{
			using (StandIn service = new StandIn())
			using (FormRig r = Case())
			{
				// The three pages are checked before both passes, so both render the same page
				// set.
				foreach (string page in new string[] { "CheckPrintCover", "CheckPrintReport", "CheckPrintLedger" }) r.Check(page, true);
				Canvas c = r.Get<Canvas>("TheCanvas");
				Image[] local = null;
				for (int remote = 0; remote < 2; remote++)
				{
					if (remote == 1) Remote(r, service.Url, 60000);
					Assert.True((bool)r.Call("DoOutput"));
					if (remote == 0)
					{
						// Draw takes 1-based page numbers, hence i + 1.
						Assert.True(c.PageTotal > 2);
						local = new Image[c.PageTotal];
						for (int i = 0; i < local.Length; i++) local[i] = c.Draw(i + 1);
						continue;
					}
					// The remote preview must have the same page count before its pages are
					// compared one by one.
					Assert.Equal(local.Length, c.PageTotal);
					for (int i = 0; i < local.Length; i++) AssertSameImage(local[i], c.Draw(i + 1));
				}
				Assert.Empty(r.Messages);
			}
		}

		// A service that does not answer in time: the form shows the error and goes on.
		[Fact]
		public void NoAnswerInTimeIsAnError()
		{
			// This listener is started but never accepts or replies, so the form connects and then
			// waits until its timeout.
			TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			try
			{
				using (FormRig r = Case())
				{
					Remote(r, "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/Service/Service.asmx", 1000);
					DateTime start = DateTime.Now;
					r.Call("DoValue");
					// With a timeout of 1000, the call must return within ten seconds and leave
					// exactly one message mentioning the time. No Before result may be stored.
					Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(10));
					Assert.Equal(1, r.Messages.Count);
					Assert.Contains("time", r.Messages[0]);
					Assert.False(r.Data("DataOut").TestValue("Before"));
				}
			}
			finally
			{
				// Stopped in finally so the port is released even when an assertion fails.
				silent.Stop();
			}
		}
	}
}
