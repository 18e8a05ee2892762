/*
 * Drives the form's File menu cases (new, save, open, defaults, backup, restore, close) against
 * the store in the real common folder. Open wires the store to the form's gate and build. On its
 * first call per test instance, Open moves any existing Storage folder and Default.xml aside under
 * a unique suffix, and Dispose removes what the test made there and moves the originals back.
 * Dialogs are answered in advance: Pick and FileName register handlers through Expect, and Menu
 * then clicks the item that opens them. Screen snapshots every value control, so a saved and
 * reopened case can be compared field for field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Library;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The File menu's case files, driven from the window behind the licence check. The
	/// store lives in the real common folder the form builds: what is there before a test is moved
	/// aside and put back after it; only what the test made is deleted. (Mono's file dialogs keep
	/// their settings in the home folder, which Tests.runsettings points at a folder of the tests.)
	/// </summary>
	[Collection("Forms")]
	public class StoreTests : IDisposable
	{
		/// <summary>
		/// Stays null until the first Open. A second Open in the same test, as in the defaults
		/// test, therefore does not move the test's own files aside.
		/// </summary>
		string folder;
		readonly List<string> moved = new List<string>();
		/// <summary>
		/// The suffix is unique per instance. For example, Storage becomes Storage.aside followed
		/// by 32 hex digits.
		/// </summary>
		readonly string aside = ".aside" + Guid.NewGuid().ToString("N");
		readonly string zip = Path.Combine(Path.GetTempPath(), "StoreTests" + Guid.NewGuid().ToString("N") + ".zip");

		/// <summary>
		/// The form as DoForm leaves it in that mode: the store set up, then a new case.
		/// </summary>
		FormRig Open(BaseFormMode mode)
		{
			FormRig r = new FormRig(mode);
			MyStore store = r.Get<MyStore>("TheStore");
			store.TheGate = r.Get<string>("ServiceGate");
			store.TheBuild = r.Get<string>("UpdateBuild");
			// Cases are written under folder + "Storage", which the assertions read, e.g.
			// Storage/Lee, Ann.xml.
			store.FileDir = "Storage";
			store.Columns.Add("Name,Person/ClientNameReverse");
			if (folder == null)
			{
				// Names are joined to folder by plain concatenation, both here and in the
				// assertions.
				folder = WorkPath.FolderBuild(WorkPathType.Common, store.TheGate, store.TheBuild);
				foreach (string name in new[] { "Storage", "Default.xml" })
				{
					moved.Add(folder + name);
					Move(folder + name, folder + name + aside);
				}
			}
			store.MakeDef();
			// Make runs only in PlugIn mode. Every mode gets MakeDef and then a new case.
			if (mode == BaseFormMode.PlugIn) store.Make();
			r.Call("StoreNew");
			return r;
		}

		public void Dispose()
		{
			// Each moved path is first cleared of anything the test created, then restored. Where
			// nothing existed before, Move does nothing and the path stays absent.
			if (File.Exists(zip)) File.Delete(zip);
			foreach (string path in moved)
			{
				if (Directory.Exists(path)) Directory.Delete(path, true);
				if (File.Exists(path)) File.Delete(path);
				Move(path + aside, path);
			}
		}

		static void Move(string from, string to)
		{
			// Handles a folder or a file and silently skips a path that is neither.
			if (Directory.Exists(from)) Directory.Move(from, to);
			if (File.Exists(from)) File.Move(from, to);
		}

		static void Client(FormRig r, string first, string last, int age)
		{
			r.Type("TextAgentNameLast", "Agent");
			r.Type("TextClientNameFirst", first);
			r.Type("TextClientNameLast", last);
			r.Type("TextClientAge", age.ToString());
			r.Type("TextClientCity", "Taos");
			r.Get<ComboBox>("DropClientState").SelectedIndex = 4;
			r.Get<RadioButton>("RadioClientSexFemale").Checked = true;
			r.Check("CheckHasSpouse", true);
			r.Type("TextSpouseNameFirst", "Sam");
			r.Type("TextSpouseAge", "66");
			r.Get<ComboBox>("DropTaxStatus").SelectedIndex = 1;
			r.Check("CheckPlan", true);
			r.Type("TextPlanValue", "250000");
		}

		/// <summary>
		/// What the window shows, control by control (names of boxes, drops, checks, dates).
		/// </summary>
		static Dictionary<string, string> Screen(Control root, Dictionary<string, string> seen = null)
		{
			// A single dictionary is shared through the recursion and keyed by control name. A
			// later control with the same name overwrites an earlier one, and unnamed controls are
			// skipped. Controls of other types are not recorded, but their children are still
			// visited.
			if (seen == null) seen = new Dictionary<string, string>();
			foreach (Control c in root.Controls)
			{
				string v = null;
				if (c is TextBox || c is ComboBox) v = c.Text;
				else if (c is CheckBox) v = ((CheckBox)c).Checked.ToString();
				else if (c is RadioButton) v = ((RadioButton)c).Checked.ToString();
				else if (c is CtrlDate) v = ((CtrlDate)c).Value.ToShortDateString();
				// Disabled controls get " (off)" appended, so a difference in enabled state also
				// makes two snapshots differ.
				if (v != null && c.Name.Length > 0) seen[c.Name] = v + (c.Enabled ? "" : " (off)");
				Screen(c, seen);
			}
			return seen;
		}

		static void Menu(FormRig r, string item)
		{
			r.Get<MenuItem>(item).PerformClick();
			// Lets the messages queued by the click run before the test asserts.
			Application.DoEvents();
		}

		/// <summary>
		/// Picks the case in the Open picker as the user does: select its row, press OK.
		/// </summary>
		static void Pick(FormRig r, string name, List<string> listed = null)
		{
			r.Expect<Form>(f =>
			{
				ListView list = FormRig.Find<ListView>(f, "ListCase");
				// Row texts are collected in the order the picker lists them.
				if (listed != null) listed.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.Text));
				// First throws when no row has the name, which fails the test.
				list.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
				f.AcceptButton.PerformClick();
			});
		}

		/// <summary>
		/// Answers a file dialog as the user does: type the file name, press Save or Open.
		/// </summary>
		static void FileName(FormRig r, string path)
		{
			r.Expect<Form>(f =>
			{
				List<Control> all = new List<Control>();
				// Dialog controls are nested, so the whole tree is walked with a stack.
				Stack<Control> todo = new Stack<Control>(f.Controls.Cast<Control>());
				while (todo.Count > 0)
				{
					Control c = todo.Pop();
					all.Add(c);
					foreach (Control k in c.Controls) todo.Push(k);
				}
				// The file name box is taken as the first editable combo box of exactly the
				// ComboBox type.
				all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
				all.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
			});
		}

		[Fact]
		public void New_StartsFromTheDefaultsOrTheBuiltInOnes()
		{
			using (FormRig r = Open(BaseFormMode.PlugIn))
			{
				Packet print = r.Data("DataOptPrint");
				// Built-in print defaults: cover, disclosure, report and ledger on, detail off.
				Assert.Equal(new[] { 1, 1, 1, 1, 0 }, new[] { "PageCover", "PageDisclosure", "PageReport", "PageLedger", "PageDetail" }.Select(p => print.GetInt32(p)));
				Assert.Same(r.Get<TabPage>("PageAgent"), r.Get<TabControl>("TabMain").SelectedTab);
				Client(r, "Ann", "Lee", 62);
				Menu(r, "MainFileSaveDefault");
				r.Type("TextAgentNameLast", "Other");
				r.Type("TextClientCity", "Nowhere");
				// The changes make the case dirty, so New asks "Save changes?". No discards them
				// and the defaults are reloaded.
				r.Reply(DialogResult.No);
				Menu(r, "MainFileNew");
				Assert.Equal(new[] { "Save changes?" }, r.Messages);
				Assert.Equal("Agent", r.Text("TextAgentNameLast"));
				Assert.Equal("Taos", r.Text("TextClientCity"));
				// The defaults kept the agent, the city and the plan value, but not the client's
				// first name.
				Assert.Equal("", r.Text("TextClientNameFirst"));
				Assert.Equal("250000", r.Data("DataIn").GetString("PlanValue"));
				Assert.Same(r.Get<TabPage>("PageClient"), r.Get<TabControl>("TabMain").SelectedTab);
				Assert.False(r.Get<bool>("QuoteDirty"));
			}
		}

		[Fact]
		public void CaseSavedAndOpenedComesBackFieldForField()
		{
			using (FormRig r = Open(BaseFormMode.PlugIn))
			{
				Client(r, "Ann", "Lee", 62);
				r.Type("TextClientNameFirst", "");
				r.Type("TextClientNameLast", "");
				Menu(r, "MainFileSave");
				// Saving without a client name is refused with a message and moves the user to the
				// client tab.
				Assert.Equal("Enter the client name", r.Messages.Last());
				Assert.Same(r.Get<TabPage>("PageClient"), r.Get<TabControl>("TabMain").SelectedTab);
				r.Type("TextClientNameFirst", "Ann");
				r.Type("TextClientNameLast", "Lee");
				Menu(r, "MainFileSave");
				// The file is named from the Name column, ClientNameReverse.
				Assert.True(File.Exists(folder + Path.Combine("Storage", "Lee, Ann.xml")));
				Assert.False(r.Get<bool>("QuoteDirty"));
				Dictionary<string, string> saved = Screen(r.F);
				Menu(r, "MainFileNew");
				// New must change the screen, or the equality after Open would prove nothing.
				Assert.NotEqual(saved, Screen(r.F));
				Pick(r, "Lee, Ann");
				Menu(r, "MainFileOpen");
				Assert.Equal(saved, Screen(r.F));
				Assert.Equal("Lee, Ann", r.Data("DataPerson").GetString("ClientNameReverse"));
				Assert.Equal(250000m, r.Data("DataIn").GetDecimal("PlanValue"));
				// An empty pick changes nothing.
				r.Expect<Form>(f => f.CancelButton.PerformClick());
				Menu(r, "MainFileOpen");
				Assert.Equal(saved, Screen(r.F));
			}
		}

		[Fact]
		public void DefaultsKeepNoClientNameAndAreSavedOnCloseInBizPlugin()
		{
			MyStore store;
			using (FormRig r = Open(BaseFormMode.PlugIn))
			{
				Client(r, "Ann", "Lee", 62);
				Menu(r, "MainFileSaveDefault");
				store = r.Get<MyStore>("TheStore");
			}
			// LoadDef returns the packets in the order PERSON, IN, OPTPRINT.
			Packet person = (Packet)store.LoadDef()[0];
			Assert.Equal("Agent", person.GetString("AgentNameLast"));
			Assert.False(person.TestValue("ClientNameFirst") || person.TestValue("ClientNameReverse"));
			Assert.Equal(new[] { "PERSON", "IN", "OPTPRINT" }, store.LoadDef().Cast<Packet>().Select(p => p.Tag.ToString().ToUpper()));
			using (FormRig r = Open(BaseFormMode.BizPlugin))
			{
				Assert.Equal("Agent", r.Text("TextAgentNameLast"));
				r.Type("TextAgentNameLast", "Closer");
				// In BizPlugin mode, closing saves the defaults with no question asked, so the
				// stored agent becomes Closer.
				r.F.Close();
				Application.DoEvents();
			}
			Assert.Equal("Closer", ((Packet)store.LoadDef()[0]).GetString("AgentNameLast"));
		}

		[Fact]
		public void BackupRestoredIntoAnEmptyStoreBringsEveryCaseBack()
		{
			using (FormRig r = Open(BaseFormMode.PlugIn))
			{
				Client(r, "Ann", "Lee", 62);
				Menu(r, "MainFileSave");
				Client(r, "Bo", "Diaz", 70);
				Menu(r, "MainFileSave");
				// Bo's case was saved last, so this snapshot is what reopening Diaz, Bo must show.
				Dictionary<string, string> bo = Screen(r.F);
				FileName(r, zip);
				Menu(r, "MainFileBackup");
				Assert.Equal("2 cases saved in " + zip, r.Messages.Last());
				// Only the files are deleted, leaving an empty Storage folder for the restore.
				foreach (string file in Directory.GetFiles(folder + "Storage")) File.Delete(file);
				Menu(r, "MainFileNew");
				FileName(r, zip);
				Menu(r, "MainFileRestore");
				Assert.Equal("2 cases restored from " + zip, r.Messages.Last());
				List<string> listed = new List<string>();
				Pick(r, "Diaz, Bo", listed);
				Menu(r, "MainFileOpen");
				// The picker lists the cases by name: Diaz before Lee.
				Assert.Equal(new[] { "Diaz, Bo", "Lee, Ann" }, listed);
				Assert.Equal(bo, Screen(r.F));
			}
		}

		[Fact]
		public void RestoreTakesOnlyCaseFilesAndKeepsThemInTheStore()
		{
			using (FormRig r = Open(BaseFormMode.PlugIn))
			{
				byte[] case_file = Encoding.UTF8.GetBytes("<Store><Value Name=\"Item\" Index=\"0\" Type=\"Packet\"><Packet Tag=\"Person\" /></Value></Store>");
				using (ZipArchive archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
				{
					// The entries use the same bytes: one path with .. parts, one in a subfolder
					// and one .txt. Only the two .xml entries count, and both land directly in
					// Storage under their bare file names.
					foreach (string name in new[] { "../../Up.xml", "sub/Kim, Al.xml", "notes.txt" })
					{
						using (Stream entry = archive.CreateEntry(name).Open()) entry.Write(case_file, 0, case_file.Length);
					}
				}
				FileName(r, zip);
				Menu(r, "MainFileRestore");
				Assert.Equal("2 cases restored from " + zip, r.Messages.Last());
				Assert.Equal(new[] { "Kim, Al.xml", "Up.xml" }, Directory.GetFiles(folder + "Storage").Select(Path.GetFileName).OrderBy(n => n));
				// A file that is not a zip restores nothing and leaves the two cases in place.
				File.WriteAllText(zip, "not a zip");
				FileName(r, zip);
				Menu(r, "MainFileRestore");
				Assert.DoesNotContain("restored", r.Messages.Last());
				Assert.Equal(2, Directory.GetFiles(folder + "Storage").Length);
			}
		}

		[Theory]
		[InlineData("Lee, Ann", "Lee, Ann")]
		[InlineData("O'Neil/Smith: \"Jo\" <a|b>*?\\", "O'NeilSmith Jo ab")]
		[InlineData("Tab\there", "Tabhere")]
		public void CaseFileNameIsFiltered(string name, string file)
		{
			// The filter drops / : " < > | * ? \ and tab but keeps apostrophes, commas and spaces.
			// For example, O'Neil/Smith: "Jo" <a|b>*?\ becomes O'NeilSmith Jo ab.
			Assert.Equal(file, FileStore.Filter(name));
		}

		[Theory]
		[InlineData(DialogResult.Cancel, false, false)]
		[InlineData(DialogResult.No, true, false)]
		[InlineData(DialogResult.Yes, true, true)]
		public void CloseAsksToSaveChanges(DialogResult answer, bool closed, bool saved)
		{
			// Cancel keeps the form open and unsaved, No closes without saving, and Yes saves Lee,
			// Ann.xml and closes.
			using (FormRig r = Open(BaseFormMode.PlugIn))
			{
				Client(r, "Ann", "Lee", 62);
				Assert.True(r.Get<bool>("QuoteDirty"));
				r.Reply(answer);
				r.F.Close();
				Application.DoEvents();
				Assert.Equal("Save changes?", r.Messages[0]);
				Assert.Equal(closed, !r.F.Visible);
				Assert.Equal(saved, File.Exists(folder + Path.Combine("Storage", "Lee, Ann.xml")));
			}
		}
	}
}
