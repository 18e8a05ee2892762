/*
 * Handles the Roth form's output controls: resizing and clicks on the before, after and main
 * graphs, print-option changes, printing, PDF export, print preview scaling and launching a
 * presentation. Graph and print changes usually call NoOutput so the output is rebuilt, and redraw
 * at once only when the affected control is visible. The file also loads product profiles from a
 * resource archive, filtering them to current annuity products. It stores and restores each pool
 * item's selection in an init file, and runs the credential and internet-update flows. Small
 * nested helpers map progress percentages and hold 100-slot yearly income and outlay arrays.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Library;

namespace RothForm
{
	public partial class RothForm: BaseForm
	{
		private void PanelGraph_SizeChanged(object sender, System.EventArgs e)
		{
			// Margins come off the panel size and the rest is split into two equal columns, e.g.
			// width 400 with left 10, middle 8 and right 10 gives 372 and two groups 186 wide; an
			// odd remainder loses one pixel.
			int PanelWidth = PanelGraph.Width-(graph_left+graph_middle+graph_right);
			int PanelHeight = PanelGraph.Height-(graph_top+graph_bottom);
			int GroupWidth = PanelWidth /2;

			GroupBefore.SetBounds(graph_left, graph_top, GroupWidth, PanelHeight);
			GroupAfter.SetBounds(graph_left+GroupWidth+graph_middle, graph_top, GroupWidth, PanelHeight);
		}

		/// <summary>
		/// Opens the graph editor for the before view and refreshes the display only when the
		/// editor returns OK.
		/// </summary>
		private void PictureBefore_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (PictureBefore.Image != null)
			{
				// Clicks outside the drawn image, such as on a scrollbar, are ignored.
				if (e.X < PictureBefore.Image.Size.Width)			// don't open on scrollbar
				{
					if (e.Y < PictureBefore.Image.Size.Height)		// don't open on scrollbar
					{
						FormGraphView Popup = new FormGraphView();
						Popup.Init.Parent = Init;
						Popup.TheGraph = ViewBefore;
						// After an OK the view is redrawn, existing output is cleared because it
						// no longer matches, and the before state is reinitialized.
						if (Popup.ShowDialog(Form.ActiveForm) == DialogResult.OK)
						{
							ShowBefore();
							NoOutput();
							InitBefore();
						}
						// A form shown with ShowDialog is not disposed when it closes, so it is
						// disposed here.
						Popup.Dispose();
					}
				}
			}
		}

		private void PictureBefore_SizeChanged(object sender, System.EventArgs e)
		{
			// Sizes reported while minimized are skipped so nothing is redrawn at a collapsed
			// size.
			if (WindowState != FormWindowState.Minimized)
			{
				if (PictureBefore.Visible)
				{
					ShowBefore();
				}
				else
				{
					// When the picture is hidden the drawing is discarded instead, so it is
					// rebuilt on next display.
					NoRothShow();
				}
			}
		}

		/// <summary>
		/// Mirrors PictureBefore_MouseDown, but for the after view, redrawing with ShowAfter and
		/// reinitializing with InitAfter.
		/// </summary>
		private void PictureAfter_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (PictureAfter.Image != null)
			{
				if (e.X < PictureAfter.Image.Size.Width)			// don't open on scrollbar
				{
					if (e.Y < PictureAfter.Image.Size.Height)		// don't open on scrollbar
					{
						FormGraphView Popup = new FormGraphView();
						Popup.Init.Parent = Init;
						Popup.TheGraph = ViewAfter;
						if (Popup.ShowDialog(Form.ActiveForm) == DialogResult.OK)
						{
							ShowAfter();
							NoOutput();
							InitAfter();
						}
						Popup.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Mirrors PictureBefore_SizeChanged for the after picture.
		/// </summary>
		private void PictureAfter_SizeChanged(object sender, System.EventArgs e)
		{
			if (WindowState != FormWindowState.Minimized)
			{
				if (PictureAfter.Visible)
				{
					ShowAfter();
				}
				else
				{
					NoRothShow();
				}
			}
		}

		private void RadioGraph0_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires on the radio that is unchecked as well as the one that is
			// checked, so testing Checked makes the graph rebuild once per switch.
			if (RadioGraph0.Checked)
			{
				NoGraphMake();
				if (PictureGraph.Visible) {DoGraphShow();}
			}
		}

		private void RadioGraph1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (RadioGraph1.Checked)
			{
				NoGraphMake();
				if (PictureGraph.Visible) {DoGraphShow();}
			}
		}

		private void PictureGraph_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (PictureGraph.Image != null)
			{
				if (e.X < PictureGraph.Image.Size.Width)			// don't open on scrollbar
				{
					if (e.Y < PictureGraph.Image.Size.Height)		// don't open on scrollbar
					{
						FormGraphView Popup = new FormGraphView();
						Popup.Init.Parent = Init;
						Popup.TheGraph = TheGraph;
						// On OK the main graph is redrawn, output is cleared, and the edited
						// layout is saved in Init under "Layout" plus the current graph's name, so
						// it can be restored later.
						if (Popup.ShowDialog(Form.ActiveForm) == DialogResult.OK)
						{
							GraphDisplay(PictureGraph, TheGraph);
							NoOutput();
							string name = GraphNameGet(GraphControl());
							Init.TokenSet("Layout"+name, TheGraph.Layout);
						}
						Popup.Dispose();
					}
				}
			}
		}

		private void PictureGraph_SizeChanged(object sender, System.EventArgs e)
		{
			if (WindowState != FormWindowState.Minimized)
			{
				if (PictureGraph.Visible)
				{
					GraphDisplay(PictureGraph, TheGraph);
				}
				else
				{
					NoGraphShow();
				}
			}
		}

		private void CheckPrintCover_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each print option change invalidates the built output; the preview is rebuilt at
			// once only when it is showing.
			NoOutput();
			if (PreviewPrint.Visible) {DoPreview();}
		}

		private void CheckPrintDisclosure_CheckedChanged(object sender, System.EventArgs e)
		{
			NoOutput();
			if (PreviewPrint.Visible) {DoPreview();}
		}

		private void CheckPrintReport_CheckedChanged(object sender, System.EventArgs e)
		{
			NoOutput();
			if (PreviewPrint.Visible) {DoPreview();}
		}

		private void CheckPrintLedger_CheckedChanged(object sender, System.EventArgs e)
		{
			NoOutput();
			if (PreviewPrint.Visible) {DoPreview();}
		}

		private void CheckPrintDetail_CheckedChanged(object sender, System.EventArgs e)
		{
			NoOutput();
			if (PreviewPrint.Visible) {DoPreview();}
		}

		private void DropPrinter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			NoOutput();
			if (PreviewPrint.Visible) {DoPreview();}
		}

		private void PushPrint_Click(object sender, System.EventArgs e)
		{
			// A canvas with no pages is refused before any printer is touched.
			if (TheCanvas.PageTotal == 0)
			{
				MessageBox.Show("The output is empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					// Printing goes through a fresh canvas bound to the chosen printer, importing
					// the pages of TheCanvas, so the preview canvas keeps its own settings.
					Canvas ByPrint = new Canvas();
					ByPrint.Reset((string)DropPrinter.SelectedItem);
					// A true Status result is treated as a printer error and lands in the catch
					// below, like any other exception.
					if (ByPrint.Status()) throw new Exception("Status Error");
					ByPrint.Import(TheCanvas);
					ByPrint.Print("Roth Conversion");
					ByPrint.Reset();
				}
				catch
				{
					MessageBox.Show("The selected printer is offline, out of paper, or otherwise unavailable.\r\nPlease correct the problem or select a different printer.",
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				// The cursor is restored after both success and failure, because the catch does
				// not rethrow.
				this.Cursor = Cursors.Default;
			}
		}

		private void PushPDF_Click(object sender, System.EventArgs e)
		{
			if (TheCanvas.PageTotal == 0)
			{
				MessageBox.Show("The output is empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Filter = "Adobe PDF Files (*.PDF)|*.PDF";
				// The last export path is offered again; it is saved before exporting, so it is
				// remembered even when the export fails.
				dlg.FileName = Init.GetString("ExportPDF");
				dlg.RestoreDirectory = true;
				if (dlg.ShowDialog(this)==DialogResult.OK)
				{
					Init.TokenSet("ExportPDF", dlg.FileName);
					// Lets the closed dialog's area repaint before the blocking export starts.
					Application.DoEvents();
					this.Cursor = Cursors.WaitCursor;
					try
					{
						TheCanvas.ExportToPDF(dlg.FileName);
					}
					catch
					{
						MessageBox.Show(this, "Cannot export to PDF (is the file being used by another process?)",
							"Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					this.Cursor = Cursors.Default;
				}
			}
		}

		private void PreviewPrint_SizeChanged(object sender, System.EventArgs e)
		{
			if (WindowState != FormWindowState.Minimized)
			{
				if (PreviewPrint.Visible)
				{
					// Dividing by 1440 gives the page width in inches if it is measured in twips;
					// the preview returns the pixels per inch that fit that width.
					int res = PreviewPrint.PixelPerInch((decimal)TheCanvas.PageMaxWidth/1440);
					// Pages are redrawn only when the resolution actually changes, so small
					// resizes that keep the same scale cost nothing.
					if (TheCanvas.DrawResolution != res)
					{
						TheCanvas.DrawResolution = res;
						int count = TheCanvas.PageTotal;
						for (int i=0; i<count; i++)
						{
							// Preview slots are 0-based while Draw takes 1-based page numbers.
							PreviewPrint[i] = TheCanvas.Draw(i+1);
						}
					}
				}
				else
				{
					NoPreview();
				}
			}
		}

		private void PushPresentStart_Click(object sender, System.EventArgs e)
		{
			string name = PresentNameGet(PresentControl());

			bool prev = false;
			if (!prev)
			{
				// The person, input and output packets are merged into one bank for the
				// presentation.
				Packet data_bank = new Packet();
				data_bank.Import(DataPerson);
				data_bank.Import(DataIn);
				data_bank.Import(DataOut);

				if (DoPresentation(name, data_bank) == DialogResult.OK)
				{
					// Only after OK are the edited values handed back to the three source packets;
					// on cancel they stay as they were.
					data_bank.DropPacket(DataPerson);
					data_bank.DropPacket(DataIn);
					data_bank.DropPacket(DataOut);
				}
			}
		}

		/// <summary>
		/// Reads every member of the archive pfile whose upper-cased name starts with "_" and ends
		/// in ".XML" into a working profile, then drops records that are not current annuity
		/// products and imports the rest into profile.
		/// </summary>
		private void LoadProfile(ProdProfile profile, string pfile, ProgressMeter progress)
		{
			ProdProfile file_profile = new ProdProfile();
			ResFile file = new ResFile();
			ResFileDir file_dir = file.GetDir(pfile);
			int ctl = file_dir.Directory.Count;
			for (int p=0; p<ctl; p++)
			{
				// The first loop reports 0 to 49 percent, e.g. member 3 of 4 gives 3*50/4 = 37; an
				// empty archive skips the loop, so there is no division by zero.
				progress.Progress(p*50/ctl);
				ResFileDirEntry FileEntry = (ResFileDirEntry)file_dir.Directory[p];
				string MemberName = FileEntry.Name.ToUpper();
				if ((MemberName.StartsWith("_"))&&(MemberName.EndsWith(".XML")))
				{
					ResLoad rload = new ResLoad();
					file_profile.MarkupIn(rload.LoadString(pfile+"|"+MemberName), "Profile");
				}
			}

			DateTime today = DateTime.Today;

			string[] record = file_profile.ListRecord("");
			ctl = record.Length;
			for (int p=0; p<ctl; p++)
			{
				// The second loop reports 50 to 99 percent over the records.
				progress.Progress(50+p*50/ctl);
				file_profile.Root = record[p];
				bool keep = false;
				string prod_class = file_profile.GetString("Class");
				// Class and type tests ignore case; a record with an empty type passes the type
				// test.
				if (
						(string.Compare(prod_class, "Annuity", true) == 0)
					 ||	(string.Compare(prod_class, "EIA", true) == 0)
					 ||	(string.Compare(prod_class, "VA", true) == 0)
					 ||	(string.Compare(prod_class, "Hypo", true) == 0)
					)
				{
					string prod_type = file_profile.GetString("Type");
					if (
							(prod_type.Length == 0)
						 ||	(string.Compare(prod_type, "SPDA", true) == 0)
						 ||	(string.Compare(prod_type, "FPDA", true) == 0)
						)
					{
						keep = true;
						object DataOn = file_profile.GetData("DateOn");
						object DataOff = file_profile.GetData("DateOff");
						// A record is kept only if DateOn is a date on or before today and DateOff
						// is either not a date or still after today; a missing DateOn drops it.
						if ((DataOn is DateTime)&&(today >= (DateTime)DataOn))
						{
							if ((DataOff is DateTime)&&(today >= (DateTime)DataOff))
							{
								keep = false;
							}
						}
						else
						{
							keep = false;
						}
					}
				}
				// DropRecord runs while Root still points at this record; Root is cleared
				// afterwards for the next pass.
				if (!keep)
				{file_profile.DropRecord("");}
				file_profile.Root = "";
			}
			profile.Import(file_profile);
		}

		/// <summary>
		/// Loads the saved selections from SPath+SName, with init_parent set as the file's parent
		/// before loading.
		/// </summary>
		private void PoolSetupIn(InitFile init_parent)
		{
			InitFile init = new InitFile();
			init.Parent = init_parent;
			init.FileLoad(SPath+SName);
			int c = pool_list.Count;
			for (int i=0; i<c; i++)
			{
				PoolItem item = (PoolItem)pool_list[i];
				if (init.Exists(item.TheKey))
				{
					item.Select = init.GetBoolean(item.TheKey);
				}
				else
				{
					// Products with no saved entry default to selected, so newly added products
					// appear checked.
					item.Select = true;
				}
			}
		}

		private void PoolSetupOut(InitFile init_parent)
		{
			// A fresh init file is filled with every item's selection keyed by TheKey, so entries
			// for products no longer in the pool are not carried over.
			InitFile init = new InitFile();
			int c = pool_list.Count;
			for (int i=0; i<c; i++)
			{
				PoolItem item = (PoolItem)pool_list[i];
				init.TokenSet(item.TheKey, item.Select);
			}
			init.Parent = init_parent;
			init.FileSave(SPath+SName);
		}

		/// <summary>
		/// Loads the presentation file RPath+name+".NETPresent", runs it on a copy of data_bank and
		/// returns the dialog result.
		/// </summary>
		private DialogResult DoPresentation(string name, Packet data_bank)
		{
			DialogResult go_show = DialogResult.None;
			FormShow F = new FormShow();
			F.Init.Parent = Init;

			F.RPath = RPath;

			F.TheShow.FileIn(RPath+name+".NETPresent");
			F.DataBank.Import(data_bank);

			go_show = F.DoShow(this);
			if (go_show == DialogResult.OK)
			{
				// On OK the show renders its output, and data_bank is replaced with the show's
				// edited bank so the caller sees the changes.
				F.Output(this, Init, GetFontFactor(GetFontSize()));
				data_bank.Reset();
				data_bank.Import(F.DataBank);
			}
			F.Dispose();
			return go_show;
		}

		/// <summary>
		/// Returns None when the credential settings resource cannot be read, the result of
		/// registration when it succeeds, and Cancel when registration throws.
		/// </summary>
		private DialogResult DoCredential(Form the_parent)
		{
			DialogResult go_cred = DialogResult.None;

			// CRecord is cleared first, so a failed load leaves no values from an earlier run.
			CRecord.Clear();
			bool sub_fetch = false;
			ResLoad res = new ResLoad();
			InitFile cfg = new InitFile();
			try
			{
				string buffer = res.LoadString(RPath+RName+"|Credential.Init");
				cfg.FileText(buffer);
				sub_fetch = true;
			}
			catch
			{
				// no action needed
			}
			if (sub_fetch)
			{
				// NameDatabase and NameTable go through TokenAssert, while the other settings are
				// read directly; an empty Help falls back to the built-in text below.
				string namedbf = cfg.GetString(cfg.TokenAssert("NameDatabase"));
				string nametbl = cfg.GetString(cfg.TokenAssert("NameTable"));
				string namef = cfg.GetString("NameField");
				CRecord.Parse(namef);
				int trial_day = cfg.GetInt32("Trial");
				bool do_valid = cfg.GetBoolean("Validate");
				string form_name = cfg.GetString("FormName");
				string help = cfg.GetString("Help");
				if (help.Length > 0)
				{
					CHelp = help;
				}
				else
				{
					CHelp = "To change the information in any of the above disabled fields call:"
						+ "\r\n    TelnoVio, Inc."
						+ "\r\n    (555) 010-0100"
						+ "\r\n"
						+ "\r\nSelect the Help|About... menu for additional information.";
				}
				try
				{
					go_cred = Library.Credential.Register(ServiceURL, ServiceTimeout, ServiceGate, ServiceKey, UpdateBuild,
						namedbf, nametbl, do_valid,
						RPath, form_name, the_parent, CRecord, trial_day,
						Init, p_setup, s_list, new CallbackCredFormAction(SubCredFormAction)
					);
					if (go_cred == DialogResult.OK)
					{
						try
						{
							// The expiry date in date_off is stored as ticks in UpdateLapse; a
							// date that cannot be parsed leaves UpdateLapse unchanged.
							UpdateLapse = System.Convert.ToDateTime(CRecord.date_off).Ticks;
						}
						catch
						{
						}
					}
				}
				catch (System.Exception e)
				{
					CredRegErr crerr = new CredRegErr(DisabledHead, DisabledBody, CRecord.code);
					// The error dialog chooses the recovery: Rechange removes the registration and
					// starts a new copy of the program, and Connect tries an update and records
					// its time only when it succeeds.
					switch (crerr.Message(the_parent, e.Message))
					{
						case CredRegErrFix.Rechange:
							Credential.Unregister(ServiceGate, UpdateBuild);
							Process.Start(Application.ExecutablePath);
							break;
						case CredRegErrFix.Connect:
							if (DoInternetUpdate(the_parent))
							{
								UpdateLast = DateTime.Now.Ticks;
								AppUpdate.LastSet(ServiceGate, UpdateBuild, UpdateLast);
							}
							break;
					}
					go_cred = DialogResult.Cancel;
				}
			}
			return go_cred;
		}

		/// <summary>
		/// Returns true when AppUpdate.Invoke completes, even if the returned credential text
		/// cannot be parsed.
		/// </summary>
		private bool DoInternetUpdate(Form the_parent)
		{
			bool rebuilt = false;
			try
			{
				string fresh = AppUpdate.Invoke(the_parent, p_setup, ServiceURL, ServiceTimeout, ServiceGate, ServiceKey, UpdateBuild, RPath, CRecord.guid);
				try
				{
					// The registry is written only when MarkupIn reports success; parse failures
					// are swallowed.
					if (CRecord.MarkupIn(fresh))
					{
						Credential.RegistryPut(ServiceGate, UpdateBuild, CRecord);
					}
				}
				catch
				{
				}
				rebuilt = true;
			}
			catch (System.Exception e)
			{
				// On a failed update the error dialog may choose Rechange, which removes the
				// registration and restarts the executable; false is returned either way.
				AppUpdateErr erru = new AppUpdateErr(DisabledHead, DisabledBody, CRecord.code);
				AppUpdateErrFix resp = erru.Message(the_parent, e.Message);
				if (resp == AppUpdateErrFix.Rechange)
				{
					Credential.Unregister(ServiceGate, UpdateBuild);
					Process.Start(Application.ExecutablePath);
				}
			}
			return rebuilt;
		}

		/// <summary>
		/// Maps a 0 to 100 percent into the meter range RangeMin..RangeMax, initially 0..100, for a
		/// PopupMeter shown by Open and hidden by Close.
		/// </summary>
		protected class ProgressMeter
		{
			public int RangeMin;
			public int RangeMax;
			public PopupMeter Popup;

			public ProgressMeter(System.Windows.Forms.Form parent_form, float grow_rate)
			{
				RangeMin = 0;
				RangeMax = 100;
				Popup = new PopupMeter(parent_form, grow_rate);
			}

			public void Open()
			{
				Popup.MeterOn();
			}

			public void Close()
			{
				Popup.MeterOff();
			}

			public bool Progress(int Percent)
			{
				bool progress_cancel = false;

				// Integer arithmetic; with a range of 20..60, 50 percent gives 20 + 40*50/100 =
				// 40.
				int level = RangeMin + (RangeMax-RangeMin)*Percent/100;
				Popup.CallbackProgress(level);
				return progress_cancel;
			}
		}

		/// <summary>
		/// Holds one income value per slot, index 0 to 99, copied to and from a Packet array named
		/// prefix+"Income".
		/// </summary>
		protected class StreamIncome
		{
			public decimal[] Income;

			public StreamIncome()
			{
				Income = new decimal[100];
				Reset();
			}

			public void Reset()
			{
				for (int i=0; i<100; i++)
				{
					Income[i] = 0;
				}
			}

			/// <summary>
			/// Clears all slots, then reads the half-open range a_from to a_to-1; slots outside it
			/// stay zero, and a_to above 100 would overrun the array.
			/// </summary>
			public void Push(Packet p, string prefix, int a_from, int a_to)
			{
				Reset();
				for (int i=a_from; i<a_to; i++)
				{
					Income[i] = p.GetDecimal(prefix+"Income", i);
				}
			}

			/// <summary>
			/// Writes only the range a_from to a_to-1 back into the packet, leaving other packet
			/// entries untouched.
			/// </summary>
			public void Pull(Packet p, string prefix, int a_from, int a_to)
			{
				for (int i=a_from; i<a_to; i++)
				{
					p[prefix+"Income",i] = Income[i];
				}
			}
		}

		/// <summary>
		/// Same layout as StreamIncome with paired deposit and withdrawal arrays, read from and
		/// written to prefix+"Deposit" and prefix+"Withdrawal".
		/// </summary>
		protected class StreamOutlay
		{
			public decimal[] Deposit;
			public decimal[] Withdrawal;

			public StreamOutlay()
			{
				Deposit = new decimal[100];
				Withdrawal = new decimal[100];
				Reset();
			}

			public void Reset()
			{
				for (int i=0; i<100; i++)
				{
					Deposit[i] = 0;
					Withdrawal[i] = 0;
				}
			}

			/// <summary>
			/// Clears both arrays before reading the half-open range, so stale values outside it do
			/// not survive.
			/// </summary>
			public void Push(Packet p, string prefix, int a_from, int a_to)
			{
				Reset();
				for (int i=a_from; i<a_to; i++)
				{
					Deposit[i] = p.GetDecimal(prefix+"Deposit", i);
					Withdrawal[i] = p.GetDecimal(prefix+"Withdrawal", i);
				}
			}

			public void Pull(Packet p, string prefix, int a_from, int a_to)
			{
				for (int i=a_from; i<a_to; i++)
				{
					p[prefix+"Deposit", i] = Deposit[i];
					p[prefix+"Withdrawal", i] = Withdrawal[i];
				}
			}
		}
	}
}
