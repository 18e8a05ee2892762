/*
 * Covers the host program's start-up licence check, the stored credential record, and where init
 * files are saved. Registration and error dialogs are modal, so the call that opens them blocks
 * the test thread until they close. FormDriver answers them from a WinForms timer on that same STA
 * thread, whose ticks run inside the modal message loop. Each window test runs inside
 * FormDriver.RunSta. Registry keys under the current user are cleared before a test or deleted in
 * its finally block, and the xUnit collection attribute keeps these window tests from running in
 * parallel with one another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Library;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Runs window code on its own STA thread and answers the modal windows it opens, one step
	/// at a time: a step acts on an open form and returns true, or returns false to wait. Past
	/// the time limit every open form is closed, so no test hangs.
	/// </summary>
	public class FormDriver
	{
		/// <summary>
		/// The step at the head is retried on every tick until it returns true, then removed, so
		/// the steps answer the windows strictly in order.
		/// </summary>
		private Queue<Func<bool>> steps;
		private DateTime deadline;
		/// <summary>
		/// A WinForms timer raises Tick on the thread that created it through that thread's message
		/// loop, so ticks keep coming while a modal dialog's own loop is running.
		/// </summary>
		private System.Windows.Forms.Timer timer;
		/// <summary>
		/// Set only when the timer stops; it is true when steps were left at the deadline, and is
		/// read after the driven call returns.
		/// </summary>
		public bool TimedOut;

		public FormDriver(params Func<bool>[] the_steps)
		{
			steps = new Queue<Func<bool>>(the_steps);
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment. The exception is caught on the worker
		/// thread because an unhandled one there would end the process; it is rethrown on the
		/// caller's thread with the original as inner exception so xUnit reports it.
		/// </summary>
		public static void RunSta(Action body)
		{
			Exception error = null;
			// The captured variable is written on the worker and read only after Join, so the
			// caller sees the value.
			Thread thread = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
			{
				throw new Exception(error.Message, error);
			}
		}

		/// <summary>
		/// Only visible forms count, and null lets a step return false and wait for the window to
		/// appear.
		/// </summary>
		public static Form Open(string name)
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form.Visible && form.Name == name)
				{
					return form;
				}
			}
			return null;
		}

		/// <summary>
		/// The recursive search reaches controls nested in panels or tabs; the first match wins,
		/// and null means absent.
		/// </summary>
		public static Control Find(Form form, string name)
		{
			Control[] found = form.Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Starts answering; call on the UI thread before the code that opens the windows.
		/// </summary>
		public void Start(int seconds)
		{
			// The time limit counts from Start, not from construction.
			deadline = DateTime.Now.AddSeconds(seconds);
			timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// Peek comes before Dequeue, so a step that returns false stays first and is
				// polled again 100 ms later.
				if (steps.Count > 0 && steps.Peek()())
				{
					steps.Dequeue();
				}
				// This is checked after the step, so the last successful step stops the timer on
				// the same tick.
				if (steps.Count == 0 || DateTime.Now > deadline)
				{
					TimedOut = steps.Count > 0;
					timer.Stop();
					if (TimedOut)
					{
						// The loop walks backwards because each Close removes the form from
						// OpenForms and shifts later indexes. Closing a modal form ends its
						// ShowDialog, which lets the blocked call return.
						for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
						{
							Application.OpenForms[i].Close();
						}
					}
				}
			};
			timer.Start();
		}
	}

	[Collection("Forms")]
	public class FormStartTests
	{
		/// <summary>
		/// Together with Build this names the subkey Software\SSL\SSL_Roth that StoredCredential
		/// reads.
		/// </summary>
		private const string Gate = "SSL";
		private const string Build = "SSL_Roth";

		/// <summary>
		/// Returns null when either the key or its Credential value is missing.
		/// </summary>
		private static string StoredCredential(string gate, string build)
		{
			using (RegistryKey reg = Registry.CurrentUser.OpenSubKey("Software\\" + gate + "\\" + build))
			{
				return reg == null ? null : (string)reg.GetValue("Credential");
			}
		}

		// The host's start up to the licence check. With no stored registration the
		// registration form opens over the hidden splash; Cancel, or an activation the service
		// refuses followed by Close in the error dialog, ends DoForm with Cancel and the main
		// form is never shown.
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void StartMeetsTheLicenceCheck(bool activate)
		{
			// The port matches the ServiceURL the form is asserted to read below.
			ServiceStub.Service service = new ServiceStub.Service(8642);
			// Only a listener this test started is stopped in the finally block.
			bool own_service = true;
			try
			{
				service.Start();
			}
			catch (HttpListenerException)
			{
				// the README's stand-in already answers on this port
				own_service = false;
			}
			try
			{
				FormDriver.RunSta(() =>
				{
					// Clearing any earlier registration makes the registration form open on every
					// run.
					Credential.Unregister(Gate, Build);
					Form splash = new Form();
					splash.Tag = "Splash";
					splash.Show();
					RothForm.RothForm form = new RothForm.RothForm();
					Assert.Equal("http://127.0.0.1:8642/Service/Service.asmx", form.Info.GetString("ServiceURL"));
					bool shown = false;
					// The |= keeps shown true once the main form has been visible even briefly.
					form.VisibleChanged += delegate { shown |= form.Visible; };
					bool splash_hidden = false;
					string refusal = null;
					FormDriver driver = new FormDriver(
						() =>
						{
							Form reg = FormDriver.Open("FormCredential");
							if (reg == null)
							{
								return false;
							}
							splash_hidden = !splash.Visible;
							FormDriver.Find(reg, "TextCode").Text = "TEST-0001";
							FormDriver.Find(reg, "TextNameFirst").Text = "Ann";
							((Button)FormDriver.Find(reg, activate ? "PushActivate" : "PushCancel")).PerformClick();
							return true;
						},
						() =>
						{
							Form err = activate ? FormDriver.Open("FormChoice") : null;
							if (err == null)
							{
								// When cancelling, no error dialog follows, so the step completes
								// at once; when activating, it waits for FormChoice.
								return !activate;
							}
							refusal = FormDriver.Find(err, "LabelMessage").Text;
							((Button)FormDriver.Find(err, "Push2")).PerformClick();
							return true;
						});
					// Started before DoForm because DoForm blocks until the dialogs are answered.
					driver.Start(60);
					DialogResult result = form.DoForm(splash, BaseFormMode.PlugIn, new Packet(), new Packet(), new Packet(), new Packet(), new Packet(),
						new Canvas(), new ArrayList(), new InitFile(), null, null);
					// Checked first so a dialog left open reports as a timeout rather than as a
					// wrong result.
					Assert.False(driver.TimedOut);
					Assert.Equal(DialogResult.Cancel, result);
					Assert.True(splash_hidden);
					Assert.False(shown);
					if (activate)
					{
						Assert.Contains(ServiceStub.Service.Refusal, refusal);
					}
					// Neither a cancel nor a refused activation leaves a credential in the
					// registry.
					Assert.Null(StoredCredential(Gate, Build));
					form.Dispose();
					splash.Dispose();
				});
			}
			finally
			{
				if (own_service)
				{
					service.Stop();
				}
			}
		}

		// A stored registration out of date is not accepted: the registration form opens with the
		// parsed fields, and its Cancel ends the check. No service is asked.
		[Theory]
		[InlineData("2000-01-01", "2001-01-01")]
		[InlineData("2999-01-01", "2999-12-31")]
		[InlineData("2000-01-01", "")]
		[InlineData("", "2999-12-31")]
		public void StoredRecordOutOfDateIsNotAccepted(string date_on, string date_off)
		{
			// A separate top key, so deleting it afterwards leaves the host's real registration
			// alone.
			const string gate = "FormStartTests";
			try
			{
				FormDriver.RunSta(() =>
				{
					CredRecord stored = new CredRecord();
					Assert.True(stored.MarkupIn("<Credential Code=\"OLD-1\" DateOn=\"" + date_on + "\" DateOff=\"" + date_off + "\" Guid=\"g\"><Data Name=\"NameFirst\">Ann</Data></Credential>"));
					Credential.RegistryPut(gate, "Stored", stored);
					CredRecord rec = new CredRecord();
					// Blanks, the semicolon and the empty entry between the commas are all
					// dropped: the form is expected to show NameFirst, NameLast and StateCode, and
					// nothing for Agency.
					rec.Parse(" NameFirst; NameLast,,StateCode ");
					string[] inputs = null;
					FormDriver driver = new FormDriver(() =>
					{
						Form reg = FormDriver.Open("FormCredential");
						if (reg == null)
						{
							return false;
						}
						// The array first holds control names, then each slot is overwritten with
						// the found control's type name, or "-" when it is absent.
						inputs = new string[] { "TextNameFirst", "TextNameLast", "TextStateCode", "TextAgency" };
						for (int i = 0; i < inputs.Length; i++)
						{
							Control input = FormDriver.Find(reg, inputs[i]);
							inputs[i] = input == null ? "-" : input.GetType().Name;
						}
						((Button)FormDriver.Find(reg, "PushCancel")).PerformClick();
						return true;
					});
					driver.Start(30);
					DialogResult result = Credential.Register("http://127.0.0.1:1/Service/Service.asmx", 1000, gate, "SSL", "Stored", "Roth", "Registration", false,
						String.Empty, "FormCredential", null, rec, 0, new InitFile(), null, new StateList(), null);
					Assert.False(driver.TimedOut);
					Assert.Equal(DialogResult.Cancel, result);
					Assert.Equal(new string[] { "TextBox", "TextBox", "ComboBox", "-" }, inputs);
					// The stale stored record is not copied into rec: code stays empty and no data
					// is taken.
					Assert.Equal(String.Empty, rec.code);
					Assert.False(rec.HasData("NameFirst"));
				});
			}
			finally
			{
				// Passing false makes the delete a no-op when the key was never created.
				Registry.CurrentUser.DeleteSubKeyTree("Software\\" + gate, false);
			}
		}

		[Theory]
		[InlineData("<Credential Code=\"C-2\" DateOn=\"2020-02-01\" DateOff=\"2021-02-01\" Guid=\"G2\"><Data Name=\"NameFirst\">Bea</Data><Data Name=\"Agency\"></Data></Credential>", true)]
		[InlineData("<Packet Code=\"C-2\" />", false)]
		[InlineData("<Credential Code=\"C-2\"", false)]
		[InlineData("", false)]
		public void CredRecordMarkupIn(string xml, bool taken)
		{
			CredRecord rec = new CredRecord();
			Assert.True(rec.MarkupIn("<Credential Code=\"C-1\" DateOn=\"2010-01-01\" DateOff=\"2011-01-01\" Guid=\"G1\"><Data Name=\"License\">L1</Data></Credential>"));
			// A successful read replaces the whole record, so License from the first markup is
			// gone. The wrong root element, truncated markup and empty text all return false and
			// leave the first record untouched. Data names match whatever their case.
			Assert.Equal(taken, rec.MarkupIn(xml));
			Assert.Equal(taken ? "C-2" : "C-1", rec.code);
			Assert.Equal(taken ? "2021-02-01" : "2011-01-01", rec.date_off);
			Assert.Equal(taken ? "G2" : "G1", rec.guid);
			Assert.Equal(taken, rec.HasData("namefirst"));
			Assert.Equal(taken ? "Bea" : String.Empty, rec.GetData("NAMEFIRST"));
			Assert.False(rec.HasData("Agency"));
			Assert.Equal(!taken, rec.HasData("License"));
			// The empty Agency entry still counts in data, although HasData reports false for it.
			Assert.Equal(taken ? 2 : 1, rec.data.Count);
		}

		// The dialogs load and save bare names ("FormDepend.Init") beside their parent's file.
		[Fact]
		public void InitFileBareNamesFollowTheParent()
		{
			string dir = Path.Combine(Path.GetTempPath(), "FormStartTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				InitFile main = new InitFile();
				// The file does not exist yet; main only gives the folder that bare names below
				// resolve to.
				main.FileLoad(Path.Combine(dir, "RothForm.Init"));
				InitFile dialog = new InitFile();
				dialog.Parent = new InitFile();
				// The dialog's direct parent has no file, so resolution walks up to main.
				dialog.Parent.Parent = main;
				// A backslash and CRLF in a value must survive the save and load.
				dialog.TokenSet("Path", "C:\\cases\r\nnext");
				dialog.TokenSet("Done", true);
				dialog.FileSave("FormDepend.Init");
				Assert.True(File.Exists(Path.Combine(dir, "FormDepend.Init")));
				InitFile again = new InitFile();
				again.Parent = main;
				again.FileLoad("FormDepend.Init");
				Assert.Equal("C:\\cases\r\nnext", again.GetString("PATH"));
				Assert.True(again.GetBoolean("done"));
				// Returns the token's stored name; a missing token throws a plain Exception.
				Assert.Equal("Done", again.TokenAssert("Done"));
				Assert.Throws<Exception>(() => again.TokenAssert("Missing"));
				InitFile alone = new InitFile();
				// Without a parent, the bare name does not resolve into the temporary folder, so
				// nothing is read.
				alone.FileLoad("FormDepend.Init");
				Assert.False(alone.Exists("Path"));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
