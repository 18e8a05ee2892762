/*
 * Drives the main conversion window end to end through FormRig. Each test builds a filled-in case
 * with Case, clicks menus and buttons, and answers the modal dialogs those open with handlers
 * registered through Expect before the click that shows them. A dialog that opens further dialogs
 * is worked from BeginInvoke, and Accept then watches for a refusal message and cancels. Private
 * fields and handlers of the forms, and of the WinForms FileDialog, are reached by reflection.
 * Tests that change files or PATH put them back in finally blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using Library;
using RothForm;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The window's product pool, conversions, preview, print, PDF, About and Help, driven behind
	/// the licence check through FormRig (FormInputTests.cs). A dialog that opens dialogs of its own
	/// is driven from a BeginInvoke, so that the rig's timer can answer the inner ones.
	/// </summary>
	[Collection("Forms")]
	public class WindowTests
	{
		/// <summary>
		/// Binding flags for reaching public and private instance members by reflection; static
		/// members are not matched.
		/// </summary>
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// A client of 62 with a 300,000 plan and 100,000 in savings, and the agent.
		static FormRig Case(string age = "62")
		{
			// The Help test expects the opened page at the form's RPath plus this relative path.
			// The age is a parameter so that the checks can use 90, at which no product is
			// offered.
			FormRig r = new FormRig();
			r.Set("OnlineHelp", Path.Combine("Help", "Help_Roth.html"));
			r.Type("TextAgentNameFirst", "Ada");
			r.Type("TextAgentNameLast", "Fairweather");
			r.Type("TextClientNameFirst", "Walter");
			r.Type("TextClientNameLast", "Brook");
			r.Type("TextClientAge", age);
			r.Check("CheckPlan", true);
			r.Type("TextPlanValue", "300000");
			r.Check("CheckSaving", true);
			r.Type("TextSavingValue", "100000");
			return r;
		}

		static T Find<T>(Form d, string name) where T : Control
		{
			return FormRig.Find<T>(d, name);
		}

		static void Push(Form d, string name)
		{
			Find<Button>(d, name).PerformClick();
		}

		static void Handler(Form d, string name)
		{
			// Calls a private event handler by name, with the form itself as sender; if the name
			// is wrong, GetMethod gives null and the Invoke throws.
			d.GetType().GetMethod(name, Any).Invoke(d, new object[] { d, EventArgs.Empty });
		}

		/// <summary>
		/// Answers the next conversion dialog: description, amount, the product chosen in FormSelect
		/// by its index (null: none), then <paramref name="more"/>, then OK. When the closing checks
		/// refuse (a message, the dialog still open) it is cancelled.
		/// </summary>
		static void Conversion(FormRig r, string description, string amount, string product, Action<FormConversion> more = null)
		{
			// The handler only posts the work and returns at once, so the dialog finishes showing
			// and the rig can answer the FormSelect it opens while this delegate runs.
			r.Expect<FormConversion>(d => d.BeginInvoke((MethodInvoker)delegate
			{
				Find<TextBox>(d, "TextDescription").Text = description;
				Find<TextBox>(d, "TextAmount").Text = amount;
				if (product != null)
				{
					// Registered before PushProduct so the selection dialog is answered as soon as
					// it opens; the product is matched by ProductIndex in the dialog's private
					// TheList.
					r.Expect<FormSelect>(s =>
					{
						ProdList list = (ProdList)typeof(FormSelect).GetField("TheList", Any).GetValue(s);
						// If no item matches, Selected is left as it was; if several match, the
						// last one wins.
						for (int i = 0; i < list.Count; i++) if (list[i].ProductIndex == product) s.Selected = i;
						s.DialogResult = DialogResult.OK;
					});
					Push(d, "PushProduct");
				}
				if (more != null) more(d);
				// Pressed last so that OK sees every field set above.
				Accept(r, d);
			}));
		}

		// Presses OK; if the dialog refuses (a message, and it stays open), presses Cancel.
		static void Accept(FormRig r, Form d)
		{
			// Any message raised after this count is taken as the dialog's refusal of OK.
			int seen = r.Messages.Count;
			Push(d, "PushOK");
			// A WinForms timer ticks on the UI thread, so it can look at the forms while the
			// dialog's own message loop runs.
			Timer poll = new Timer();
			poll.Interval = 20;
			poll.Tick += delegate
			{
				// While a message box is still showing, nothing is done on this tick.
				foreach (Form f in Application.OpenForms) if (f.Visible && f.GetType().Name == "MessageBoxForm") return;
				// Still open with a new message means the closing checks refused, so the dialog is
				// cancelled.
				if (d.Visible && r.Messages.Count > seen) Push(d, "PushCancel");
				// The timer disposes itself at the first tick that finds the dialog closed,
				// whether by OK or by Cancel.
				if (!d.Visible || d.IsDisposed) poll.Dispose();
			};
			poll.Start();
		}

		// Ticks the print options and shows the Preview tab.
		static void Preview(FormRig r, params string[] parts)
		{
			// Each part is prefixed with CheckPrint, e.g. "Ledger" ticks CheckPrintLedger.
			foreach (string part in parts) r.Check("CheckPrint" + part, true);
			r.Get<TabControl>("TabMain").SelectedTab = r.Get<TabPage>("PagePreview");
			// Lets the messages from the ticks and the tab change be handled before the caller
			// inspects the preview.
			Application.DoEvents();
		}

		[Fact]
		public void ProductPool_UntickedProductsLeaveTheSelectionAndTheChoiceIsKept()
		{
			using (FormRig r = Case())
			{
				PoolList pool = r.Get<PoolList>("pool_list");
				// The case's pool holds three products.
				Assert.Equal(3, pool.Count);
				int companies = 0;
				r.Expect<FormPool>(p =>
				{
					// The tree is the first child of the CtrlTree; the first product under the
					// matching company is COB10, as the asserts below show.
					TreeView view = (TreeView)Find<CtrlTree>(p, "TreePool").Controls[0];
					companies = view.Nodes.Count;
					foreach (TreeNode company in view.Nodes)
						if (company.Text == "Sample Company B") company.Nodes[0].Checked = false;
					Push(p, "PushOK");
				});
				r.Get<MenuItem>("MainProductsPool").PerformClick();
				Assert.Equal(3, companies);
				Assert.False(pool["COB10"].Select);
				Assert.Null(r.Pull());
				// A fresh ProdList built from the pool, the person data and today keeps only the
				// ticked products: 2 of the 3.
				ProdList offered = new ProdList();
				offered.Build(pool, r.Data("DataPerson"), DateTime.Today);
				Assert.Equal(2, offered.Count);
				Assert.DoesNotContain("COB10", new string[] { offered[0].ProductIndex, offered[1].ProductIndex });
				// A product whose calculator fails is left out, and the unticked one after it stays out.
				PoolItem ald = pool["ALD5"];
				string calc = ald.profile.GetString(ald.root + ".ObjCalc");
				// A calculator name that does not resolve makes Build drop ALD5; the real value is
				// restored straight after so later steps see it.
				ald.profile.SetData(ald.root + ".ObjCalc", "NoSuchCalc");
				offered.Build(pool, r.Data("DataPerson"), DateTime.Today);
				ald.profile.SetData(ald.root + ".ObjCalc", calc);
				// With COB10 unticked and ALD5 dropped, only MAPVA is left.
				Assert.Equal(1, offered.Count);
				Assert.Equal("MAPVA", offered[0].ProductIndex);

				// PoolSetup.Init, where DoForm keeps the ticks between runs.
				string folder = WorkPath.FolderBuild(WorkPathType.Common, r.Get<string>("ServiceGate"), r.Get<string>("UpdateBuild"));
				string file = Path.Combine(folder, "PoolSetup.Init");
				// The existing file is read first and is written back, or deleted if there was
				// none, in finally.
				string kept = File.Exists(file) ? File.ReadAllText(file) : null;
				try
				{
					r.Set("SPath", folder);
					r.Set("SName", "PoolSetup.Init");
					// Save the ticks, tick everything, then load: COB10 coming back unticked shows
					// that the ticks came from the file.
					r.Call("PoolSetupOut", r.Get<InitFile>("Init"));
					for (int i = 0; i < pool.Count; i++) pool[i].Select = true;
					r.Call("PoolSetupIn", r.Get<InitFile>("Init"));
					Assert.False(pool["COB10"].Select);
					Assert.True(pool["ALD5"].Select);
				}
				finally
				{
					if (kept == null) File.Delete(file); else File.WriteAllText(file, kept);
				}
			}
		}

		[Fact]
		public void Conversions_AddEditDoubleClickAndDelete()
		{
			using (FormRig r = Case())
			{
				Conversion(r, "First step", "100000", "COB10", d =>
				{
					Find<RadioButton>(d, "RadioIncAmount").Checked = true;
					// The income view is answered with 12,000 at age 70, which comes back as
					// Withdrawal at index 70.
					r.Expect<FormView>(v => FormRig.EditView(v, 62, new Dictionary<int, string> { { 70, "12,000" } }));
					Push(d, "PushIncAmount");
				});
				r.Click("PushRothAdd");
				ArrayList list = r.Get<ArrayList>("list_convert");
				Packet c = (Packet)Assert.Single(list);
				Assert.Equal("First step", c.GetString("Description"));
				Assert.Equal(100000m, c.GetDecimal("Amount"));
				Assert.Equal("COB10", c.GetString("ProductIndex"));
				Assert.Equal("Sample Company B", c.GetString("NameCompany"));
				// Income 1 follows from the amount radio button; the rider radio gives 2 below.
				Assert.Equal(1, c.GetInt32("Income"));
				Assert.Equal(12000m, c.GetDecimal("Withdrawal", 70));
				Assert.True(r.Get<bool>("ValidValue"));
				Assert.Equal(1, r.Data("DataOut").GetPacket("After").SizeArray("Conversion"));

				// Edit by a double-click on the row: the rider's start age is held to its range
				// (55 to 95, and not before the conversion age).
				string[] ages = new string[2];
				// The amount is typed with a dollar sign and comma, and comes back as 150000.
				Conversion(r, "First step", "$150,000", null, d =>
				{
					Find<RadioButton>(d, "RadioIncRider").Checked = true;
					TextBox age = Find<TextBox>(d, "TextIncRiderAge");
					age.Text = "40";
					// The Leave handler is called directly, since no focus change happens here: 40
					// is raised to the conversion age 62 and 99 is lowered to 95.
					Handler(d, "TextIncRiderAge_Leave");
					ages[0] = age.Text;
					age.Text = "99";
					Handler(d, "TextIncRiderAge_Leave");
					ages[1] = age.Text;
				});
				CtrlLedger grid = r.Get<CtrlLedger>("GridConvert");
				int col = 0, row = 0, y = 0;
				while (row < 2) grid.HitTest(20, ++y, ref col, ref row);
				// The cursor is put two pixels into that row before the double-click handler is
				// called, so the conversion edited is the one under it.
				Cursor.Position = grid.PointToScreen(new Point(20, y + 2));
				r.Call("GridConvert_DoubleClick", grid, EventArgs.Empty);
				Application.DoEvents();
				Assert.Equal(new string[] { "62", "95" }, ages);
				c = (Packet)Assert.Single(list);
				Assert.Equal(150000m, c.GetDecimal("Amount"));
				Assert.Equal(2, c.GetInt32("Income"));
				Assert.Equal(1, c.GetInt32("RiderIndex"));
				Assert.Equal(95, c.GetInt32("RiderAge"));
				// Switching to the rider leaves no withdrawal array on the conversion.
				Assert.False(c.TestArray("Withdrawal"));

				// The Yes answer is queued before Delete so the confirmation is accepted.
				r.Reply(DialogResult.Yes);
				r.Click("PushRothDelete");
				Assert.Equal("Remove First step?", r.Messages[0]);
				Assert.Empty(list);
			}
		}

		[Theory]
		[InlineData("62", "", "100000", "ALD5", "Enter the description")]
		[InlineData("62", "Step", "100000", null, "Select a product")]
		[InlineData("62", "Step", "0", "ALD5", "Enter the amount")]
		[InlineData("62", "Step", "4,999", "ALD5", "The selected product requires an amount from $5,000 to $1,000,000")]
		[InlineData("62", "Step", "750,001", "COB10", "The selected product requires an amount from $10,000 to $750,000")]
		[InlineData("90", "Step", "100000", "", "There are no products available for this client.")]
		[InlineData("62", "Step", "100000", "", "Select a product.")]
		public void ConversionDialogChecks(string age, string description, string amount, string product, string message)
		{
			using (FormRig r = Case(age))
			{
				// An empty product means the selection dialog is opened by hand: at 90 it shows
				// that no product is offered, and at 62 it is closed with no row chosen.
				Conversion(r, description, amount, (product == "") ? null : product, d =>
				{
					if (product != "") return;
					if (age == "62")
					{
						r.Expect<FormSelect>(s => s.BeginInvoke((MethodInvoker)delegate
						{
							// -1 is no row, so FormSelect refuses OK, shows its message and is
							// cancelled by Accept.
							s.Selected = -1;
							Accept(r, s);
						}));
					}
					Push(d, "PushProduct");
				});
				r.Click("PushRothAdd");
				Assert.Equal(message, r.Messages[0]);
				// Every refusal leaves the conversion list empty.
				Assert.Empty(r.Get<ArrayList>("list_convert"));
			}
		}

		// A case with a conversion, previewed with the parts given.
		static FormRig Proposal(params string[] parts)
		{
			FormRig r = Case();
			// Adds one 100,000 conversion into COB10 before the preview is built.
			Conversion(r, "First step", "100000", "COB10");
			r.Click("PushRothAdd");
			Preview(r, parts);
			return r;
		}

		[Fact]
		public void Preview_PagesOfTheCaseRedrawnOnResize()
		{
			using (FormRig r = Proposal("Cover", "Report", "Ledger"))
			{
				Canvas canvas = r.Get<Canvas>("TheCanvas");
				CtrlPreview preview = r.Get<CtrlPreview>("PreviewPrint");
				int pages = canvas.PageTotal;
				Assert.True(pages > 1);
				// The preview holds one control per page, indexed from 0, so index pages is past
				// the end.
				Assert.NotNull(preview[pages - 1]);
				Assert.Null(preview[pages]);
				string all = "";
				// Newlines become spaces so phrases split across lines still match.
				for (int p = 1; p <= pages; p++) all += canvas.PageText(p).Replace("\n", " ");
				Assert.Contains("prepared for Walter Brook", all);
				Assert.Contains("The conversions add $100,000 to the taxable income", all);

				int width = preview[0].Width;
				r.F.Width += 200;
				Application.DoEvents();
				Assert.True(preview[0].Width > width);
				// The draw resolution follows the preview's pixels per inch at the widest page;
				// PageMaxWidth is in twips, 1440 to the inch.
				Assert.Equal(preview.PixelPerInch(canvas.PageMaxWidth / 1440m), canvas.DrawResolution);

				// Unticking the ledger removes its pages and zeroes PageLedger in the print
				// options.
				r.Check("CheckPrintLedger", false);
				Application.DoEvents();
				Assert.InRange(canvas.PageTotal, 1, pages - 1);
				Assert.Equal(0, r.Data("DataOptPrint").GetInt32("PageLedger"));
			}
		}

		[Theory]
		[InlineData(true, null)]
		[InlineData(false, "The selected printer is offline, out of paper, or otherwise unavailable.\r\nPlease correct the problem or select a different printer.")]
		public void Print_ToTheChosenPrinter(bool installed, string message)
		{
			using (FormRig r = Proposal("Report"))
			{
				ComboBox printers = r.Get<ComboBox>("DropPrinter");
				if (!installed) printers.Items.Add("No such printer");
				Assert.True(printers.Items.Count > 0, "no printer: .ci/run sets up a CUPS queue");
				// Without a real printer, the unknown name added last is selected, and printing
				// shows the offline message.
				printers.SelectedIndex = installed ? 0 : printers.Items.Count - 1;
				Application.DoEvents();
				r.Click("PushPrint");
				Assert.Equal(message, (r.Messages.Count == 0) ? null : r.Messages[0]);
			}
		}

		[Theory]
		[InlineData("PushPrint")]
		[InlineData("PushPDF")]
		public void EmptyOutputIsRefused(string button)
		{
			using (FormRig r = Case())
			{
				// With no conversion and nothing ticked, both outputs are refused with the same
				// message.
				r.Click(button);
				Assert.Equal("The output is empty.", r.Messages[0]);
			}
		}

		// Answers the next file dialog with a file name (null: Cancel); gives back the name it offered.
		static void SaveAs(FormRig r, string file, string[] offered)
		{
			// The dialog form is reached through its private owner field, and the FileDialog's
			// name box and buttons through private fields; offered is a one-slot array so the name
			// can be handed back from the delegate.
			r.Expect<Form>(f => f.BeginInvoke((MethodInvoker)delegate
			{
				FileDialog dialog = (FileDialog)f.GetType().GetField("owner", Any).GetValue(f);
				ComboBox name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog);
				offered[0] = name.Text;
				if (file == null)
				{
					((Button)typeof(FileDialog).GetField("cancelButton", Any).GetValue(dialog)).PerformClick();
					return;
				}
				name.Text = file;
				((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
			}));
		}

		[Fact]
		public void PDF_SavedWhereChosenAndThePathKept()
		{
			// A new folder under the temp path, removed with its contents at the end.
			string folder = Path.Combine(Path.GetTempPath(), "RothPDF" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, "Brook.PDF");
			try
			{
				using (FormRig r = Proposal("Cover", "Report"))
				{
					string[] offered = new string[1];
					SaveAs(r, file, offered);
					r.Click("PushPDF");
					Assert.Empty(r.Messages);
					// The chosen path is kept in the Init file under ExportPDF.
					Assert.Equal(file, r.Get<InitFile>("Init").GetString("ExportPDF"));
					// The saved PDF, opened with PdfSharp, has as many pages as the canvas.
					int pages = PdfSharp.Pdf.IO.PdfReader.Open(file, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount;
					Assert.Equal(r.Get<Canvas>("TheCanvas").PageTotal, pages);
					// The second save is cancelled; the name it offered shows the last path was
					// proposed again.
					SaveAs(r, null, offered);
					r.Click("PushPDF");
					Assert.Equal("Brook.PDF", Path.GetFileName(offered[0]));
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void About_PictureLinksAndTitle()
		{
			using (FormRig r = Case())
			{
				Panel logo = null;
				string title = null;
				r.Expect<FormAbout>(a =>
				{
					logo = Find<Panel>(a, "PanelLogo");
					// The logo panel fits inside the dialog's client area.
					Assert.True(logo.Bottom <= a.ClientSize.Height);
					title = a.Text;
					a.DialogResult = DialogResult.OK;
				});
				r.Get<MenuItem>("MainHelpAbout").PerformClick();
				Assert.Equal("About Roth Conversion", title);
				Assert.Equal(new Size(400, 240), logo.BackgroundImage.Size);
				Assert.Equal(logo.BackgroundImage.Size, logo.Size);
				// OK and the three links of the built-in CompanyLink.
				Assert.Equal(4, logo.Controls.Count);
			}
		}

		// The activation lines and, within a month of the expiry date, the bubble below them.
		[Theory]
		[InlineData(10, true)]
		[InlineData(-3, true)]
		[InlineData(45, false)]
		public void About_ExpiryNoteWithinAMonth(int days, bool note)
		{
			// The resource file is looked for beside the test binaries.
			string rname = RPath() + "RothForm.NETRes";
			string off = DateTime.Today.AddDays(days).ToShortDateString();
			// The form with no activation data is the baseline: pixel differences in the top band
			// show the activation lines, and in the lower band the expiry note.
			using (FormAbout bare = new FormAbout(rname, "", "", "", "", new ArrayList()))
			using (FormAbout about = new FormAbout(rname, "RC-1234", "1/2/2020", off, "", new ArrayList()))
			{
				Bitmap a = (Bitmap)bare.Controls[0].BackgroundImage;
				Bitmap b = (Bitmap)about.Controls[0].BackgroundImage;
				Assert.True(Differ(a, b, 8, 4, 200, 40));
				Assert.Equal(note, Differ(a, b, 120, 70, 150, 40));
			}
			// A link entry that is not a link makes the constructor throw; Assert.Throws needs
			// exactly Exception, not a subclass.
			Assert.Throws<Exception>(() => new FormAbout(rname, "", "", "", "", new ArrayList { "no link" }));
		}

		static string RPath()
		{
			// Trims any trailing separator and adds one, so callers can append a file name
			// directly.
			return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		}

		static bool Differ(Bitmap a, Bitmap b, int x, int y, int w, int h)
		{
			// Compares a w by h block from (x, y) pixel by pixel and returns true at the first
			// difference.
			for (int j = y; j < y + h; j++)
				for (int i = x; i < x + w; i++)
					if (a.GetPixel(i, j) != b.GetPixel(i, j)) return true;
			return false;
		}

		[Fact]
		public void Help_PageOpenedAtTheDialogsAnchors()
		{
			string folder = Path.Combine(Path.GetTempPath(), "RothHelp" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string log = Path.Combine(folder, "opened");
			string browser = Path.Combine(folder, "IExplore.exe");
			// A shell script named IExplore.exe, placed first on PATH, appends its arguments to
			// the log instead of opening a browser.
			File.WriteAllText(browser, "#!/bin/sh\necho \"$*\" >> '" + log + "'\n");
			Process.Start("chmod", "+x " + browser).WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
			try
			{
				using (FormRig r = Case())
				{
					r.Get<MenuItem>("MainHelpContents").PerformClick();
					// The dependent dialog presses Help then Cancel; the conversion dialog presses
					// Help, and its OK with empty fields is refused and cancelled.
					r.Expect<FormDepend>(d => d.BeginInvoke((MethodInvoker)delegate { Push(d, "PushHelp"); Push(d, "PushCancel"); }));
					r.Click("PushAdd");
					Conversion(r, "", "", null, d => Push(d, "PushHelp"));
					r.Click("PushRothAdd");
					string page = r.F.RPath + Path.Combine("Help", "Help_Roth.html");
					string[] opened = new string[0];
					// Polls up to 100 times, 50 ms apart (5 seconds), until three pages have been
					// logged, as the script runs in its own process.
					for (int i = 0; i < 100 && opened.Length < 3; i++)
					{
						Thread.Sleep(50);
						if (File.Exists(log)) opened = File.ReadAllLines(log);
					}
					// Sorted because the order the three calls write in is not fixed.
					Array.Sort(opened);
					Assert.Equal(new string[] { page, page + "#Conversion", page + "#Dependent" }, opened);
					// The anchors named in the opened links exist in the page.
					string html = File.ReadAllText(page);
					Assert.Contains("id=\"Dependent\"", html);
					Assert.Contains("id=\"Conversion\"", html);
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
				Directory.Delete(folder, true);
			}
		}
	}
}
