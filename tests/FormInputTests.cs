/*
 * Tests drive the Roth conversion window through reflection. FormRig builds the form by setting
 * its private fields and calling its setup methods in a fixed order, then shows it and offers
 * helpers that type, check, click and read controls and packets by field name. A 20 ms timer polls
 * the open forms: message boxes are recorded and answered from a reply queue, and a dialog
 * matching the head of the Expect queue has its handler posted to the message loop. Any other
 * dialog is logged and cancelled. Dispose stops the timer, rethrows the first handler exception
 * and fails if an expected dialog never opened. The tests start from a typed client (Client) or
 * from stored packets (Stored), then check what Pull raises and the packets it fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Library;
using Xunit;

namespace Tests
{
	/// <summary>
	/// RothForm as DoForm leaves it once the licence check is behind it: the steps DoForm takes
	/// after the check, up to its ShowDialog, are taken here (DoForm and the check are never run),
	/// then the window is shown and driven. Dialogs the form opens are answered by handlers queued
	/// with Expect; message boxes are recorded in Messages and answered by Reply (default OK).
	/// </summary>
	public sealed class FormRig : IDisposable
	{
		/// <summary>
		/// Binding flags that reach private and static members as well as public ones; every
		/// reflective lookup here uses them.
		/// </summary>
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		public readonly global::RothForm.RothForm F;
		public readonly List<string> Messages = new List<string>();
		/// <summary>
		/// Only the head of this queue is compared with each new dialog, so handlers must be queued
		/// in the order their dialogs open.
		/// </summary>
		readonly Queue<KeyValuePair<Type, Action<Form>>> expect = new Queue<KeyValuePair<Type, Action<Form>>>();
		/// <summary>
		/// Results for message boxes, used in order; once the queue is empty, OK is used.
		/// </summary>
		readonly Queue<DialogResult> replies = new Queue<DialogResult>();
		/// <summary>
		/// Each visible form other than the main one, with the time Answer first saw it, so it is
		/// dispatched once and can be cancelled after 10 seconds.
		/// </summary>
		readonly Dictionary<Form, DateTime> handled = new Dictionary<Form, DateTime>();
		/// <summary>
		/// A Windows Forms timer, so Answer runs on the UI thread from whatever message loop is
		/// pumping, including a modal ShowDialog loop.
		/// </summary>
		readonly Timer tick = new Timer();

		// person, data_in: the host's packets (Updater) or a stored case (PlugIn, as StoreLoad brings it).
		public FormRig(BaseFormMode mode = BaseFormMode.PlugIn, CallbackCredFormAction host = null, Packet describe = null, Packet person = null, Packet data_in = null)
		{
			// Mono's file dialogs open on the desktop folder and stop with a message when the tests' home has none.
			System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
			// The form is created bare, and the steps below set the private state it needs before
			// it is shown.
			F = new global::RothForm.RothForm();
			F.DoAction = host;
			// DoForm's work folder (init file, pool setup), made as DoForm makes it.
			string work = WorkPath.FolderBuild(WorkPathType.Common, Get<string>("ServiceGate"), Get<string>("UpdateBuild"));
			System.IO.Directory.CreateDirectory(work);
			Set("IPath", work);
			Set("IName", "RothForm.Init");
			Set("Mode", mode);
			Set("p_setup", new ProxySetup());
			StateList states = new StateList();
			states.Default = Get<string>("DefaultState");
			Set("s_list", states);
			Set("font_size", FontSize.StartUp(F.MinimumSize));
			// FontSizeMenu runs only outside Updater mode, whose View menu is removed further
			// down.
			if (mode != BaseFormMode.Updater) Call("FontSizeMenu");
			Get<MyState>("TheState").Default = states.Default;
			// All three state drop-downs are filled from the same list, whose Default came from
			// the form's DefaultState.
			foreach (string drop in new string[] { "DropAgentState", "DropBrokerState", "DropClientState" }) states.DropFill(Get<ComboBox>(drop));
			CtrlDate dob = Get<CtrlDate>("DateClientDOB");
			// The birthdate picker is bounded from 1 January 1900 to today and starts on today.
			dob.MinDate = new DateTime(1900, 1, 1);
			dob.MaxDate = DateTime.Today;
			dob.Value = DateTime.Today;
			Call("PresentSetup");
			TabControl tabs = Get<TabControl>("TabMain");
			if (mode == BaseFormMode.Updater)
			{
				MainMenu menu = Get<MainMenu>("MenuMain");
				menu.MenuItems.Remove(Get<MenuItem>("MainFile"));
				menu.MenuItems.Remove(Get<MenuItem>("MainView"));
				tabs.TabPages.Remove(Get<TabPage>("PageAgent"));
				tabs.TabPages.Remove(Get<TabPage>("PageClient"));
				// Without a host there is nothing to ask, so the description page stays; only a
				// boxed true removes it.
				object no_description = (host == null) ? null : host("NoDescription");
				if (no_description is bool && (bool)no_description) tabs.TabPages.Remove(Get<TabPage>("PageDescription"));
			}
			else
			{
				// In plug-in mode the description page and the push panel are taken away instead.
				tabs.TabPages.Remove(Get<TabPage>("PageDescription"));
				F.Controls.Remove(Get<Control>("PanelPush"));
			}
			tabs.TabPages.Remove(Get<TabPage>("PageGraph"));
			Set("OnlineHelp", System.IO.Path.Combine("Help", "Help_Roth.html"));
			Set("OnlineTutor", System.IO.Path.Combine("Help", "Tutor_Roth.NETPresent"));
			ProdProfile profile = Get<ProdProfile>("Profile");
			profile.Reset();
			// RPath and PName are joined by plain concatenation, with no separator inserted; the
			// profile loads only if that file exists.
			string pfile = F.RPath + Get<string>("PName");
			if (System.IO.File.Exists(pfile))
			{
				// The nested ProgressMeter type is found by reflection and built with the form and
				// 1.0f as its constructor arguments.
				Type meter = typeof(global::RothForm.RothForm).GetNestedType("ProgressMeter", Any);
				Call("LoadProfile", profile, pfile, Activator.CreateInstance(meter, F, 1.0f));
			}
			// Call splits at the last dot, so this fetches the pool_list field and invokes its
			// Build method with the profile.
			Call("pool_list.Build", profile);
			if (describe != null) Data("DataDescribe").Import(describe);
			if (mode == BaseFormMode.Updater)
			{
				// Updater mode takes the host's person and input packets as they are, brings the
				// description tab forward and runs PushAll.
				Data("DataPerson").Import(person);
				Data("DataIn").Import(data_in);
				Get<TabControl>("TabMain").SelectedTab = Get<TabPage>("PageDescription");
				Call("PushAll");
			}
			else
			{
				// What StoreNew does when no defaults are stored, or StoreLoad with a stored case.
				if (person == null) person = new Packet();
				// The tags are set even on caller-supplied packets, and StoreArrayIn receives them
				// as a two-item list, person first.
				person.Tag = "Person";
				if (data_in == null) data_in = new Packet();
				data_in.Tag = "In";
				Call("StoreArrayIn", new ArrayList(new object[] { person, data_in }));
			}
			Call("SetCaption");
			// Every 20 ms Answer checks for dialogs.
			tick.Interval = 20;
			tick.Tick += new EventHandler(Answer);
			tick.Start();
			// The window is shown modeless, and DoEvents handles the messages that showing it
			// queues before a test starts.
			F.Show();
			Application.DoEvents();
		}

		/// <summary>
		/// Answers the next dialog of type T that opens.
		/// </summary>
		public void Expect<T>(Action<T> act) where T : Form
		{
			// The typed handler is wrapped as Action<Form>; the cast holds because Answer runs it
			// only after IsInstanceOfType has matched T.
			expect.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), delegate (Form f) { act((T)f); }));
		}

		/// <summary>
		/// The button pressed on the next message box.
		/// </summary>
		public void Reply(DialogResult r)
		{
			replies.Enqueue(r);
		}

		/// <summary>
		/// Runs on each tick; nested modal dialogs are also answered, because the tick keeps firing
		/// inside their message loops.
		/// </summary>
		void Answer(object sender, EventArgs e)
		{
			// Open forms are copied first, because setting DialogResult closes a modal form and
			// would change Application.OpenForms during the loop.
			foreach (Form open in new ArrayList(Application.OpenForms))
			{
				// The main form and hidden forms are never answered.
				if (open == F || !open.Visible) continue;
				if (handled.ContainsKey(open))
				{
					// A dialog its handler left open is closed, so that a test fails instead of hanging.
					if (DateTime.Now - handled[open] > TimeSpan.FromSeconds(10))
					{
						Messages.Add("left open " + open.GetType().Name);
						open.DialogResult = DialogResult.Cancel;
					}
					continue;
				}
				// The time is stamped before dispatch, so later ticks see the form as handled even
				// before its posted handler has run.
				handled[open] = DateTime.Now;
				// Message boxes are recognised by type name; the text comes from the private
				// msgbox_text field when it exists, and otherwise from the caption.
				if (open.GetType().Name == "MessageBoxForm")
				{
					FieldInfo text = open.GetType().GetField("msgbox_text", Any);
					Messages.Add((text == null) ? open.Text : (string)text.GetValue(open));
					// Setting DialogResult on a modal form ends its ShowDialog with that result.
					open.DialogResult = (replies.Count > 0) ? replies.Dequeue() : DialogResult.OK;
				}
				else if (expect.Count > 0 && expect.Peek().Key.IsInstanceOfType(open))
				{
					// Run from the message loop, not in the tick, so that the timer keeps answering
					// the dialogs the handler opens.
					Action<Form> act = expect.Dequeue().Value;
					// A local copy gives the posted delegate this iteration's form.
					Form dialog = open;
					open.BeginInvoke(new MethodInvoker(delegate { Run(act, dialog); }));
				}
				else
				{
					// A dialog that does not match the head of the queue is cancelled; the
					// expected entry stays queued, so Dispose later fails.
					Messages.Add("unexpected " + open.GetType().Name);
					open.DialogResult = DialogResult.Cancel;
				}
			}
		}

		/// <summary>
		/// Exceptions from dialog handlers are collected here instead of escaping into the message
		/// loop, and the first one is rethrown by Dispose.
		/// </summary>
		readonly List<Exception> failures = new List<Exception>();

		void Run(Action<Form> act, Form dialog)
		{
			try
			{
				act(dialog);
			}
			catch (Exception e)
			{
				failures.Add(e);
				// A failed handler cancels its dialog, so the modal call that opened it returns
				// and the test can continue to Dispose.
				dialog.DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// The timer stops first so that nothing answers a form being disposed; the exception check
		/// comes before the queue assertion, which is skipped if the exception is thrown.
		/// </summary>
		public void Dispose()
		{
			tick.Stop();
			F.Dispose();
			if (failures.Count > 0) throw new Exception("in a dialog", failures[0]);
			Assert.True(expect.Count == 0, "a dialog expected did not open");
		}

		// ---- access to the form as the user sees it ----

		public T Get<T>(string name)
		{
			// A dotted name is walked one field at a time from the form; for example "a.b" reads
			// field a of the form, then field b of that value.
			object o = F;
			foreach (string part in name.Split('.')) o = FieldOf(o.GetType(), part).GetValue(o);
			return (T)o;
		}

		/// <summary>
		/// Only a field of the form itself can be set; dotted paths are not split here.
		/// </summary>
		public void Set(string name, object value)
		{
			FieldOf(F.GetType(), name).SetValue(F, value);
		}

		/// <summary>
		/// Each base type is searched with DeclaredOnly, because a plain GetField on a derived type
		/// does not return private fields declared in its base classes.
		/// </summary>
		static FieldInfo FieldOf(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
				if (f != null) return f;
			}
			throw new ArgumentException("no field " + name);
		}

		/// <summary>
		/// A dot after the first character splits the name: the part before it is read with Get and
		/// becomes the target. The method is then found by name alone.
		/// </summary>
		public object Call(string name, params object[] args)
		{
			object o = F;
			int dot = name.LastIndexOf('.');
			if (dot > 0)
			{
				o = Get<object>(name.Substring(0, dot));
				name = name.Substring(dot + 1);
			}
			try
			{
				return o.GetType().GetMethod(name, Any).Invoke(o, args);
			}
			catch (TargetInvocationException e)
			{
				// The reflection wrapper is removed so callers see the method's own exception;
				// Pull depends on this to catch Validation.
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Types into a box as the user does: enter it, replace the text, leave it.
		/// </summary>
		public void Type(string box, string text)
		{
			// The box's Enter and Leave handlers are called directly around the text change, so
			// anything computed on leaving a box runs.
			Handler(box + "_Enter");
			Get<Control>(box).Text = text;
			Handler(box + "_Leave");
		}

		/// <summary>
		/// The handler is looked up on the form type and called with the form as sender; a name
		/// without a method is ignored.
		/// </summary>
		public void Handler(string name)
		{
			MethodInfo m = typeof(global::RothForm.RothForm).GetMethod(name, Any);
			if (m != null) Call(name, F, EventArgs.Empty);
		}

		/// <summary>
		/// Setting Checked raises the box's change event only when the value changes.
		/// </summary>
		public void Check(string box, bool on)
		{
			Get<CheckBox>(box).Checked = on;
		}

		/// <summary>
		/// Brings the button's tab to the front and clicks it.
		/// </summary>
		public void Click(string button)
		{
			// The button's enclosing tab page is selected first, because PerformClick does nothing
			// for a button that cannot be selected, as on a hidden tab.
			Button b = Get<Button>(button);
			Control page = b;
			while (page != null && !(page is TabPage)) page = page.Parent;
			if (page != null) Get<TabControl>("TabMain").SelectedTab = (TabPage)page;
			b.PerformClick();
			Application.DoEvents();
		}

		public string Text(string box)
		{
			return Get<Control>(box).Text;
		}

		/// <summary>
		/// The Validation the form raises on its inputs, as DoValue reads them (null if none).
		/// </summary>
		public Validation Pull()
		{
			// The three pulls run in this order with false; the first Validation thrown is
			// returned, and any other exception propagates.
			try
			{
				Call("PullDataDescribe", false);
				Call("PullDataPerson", false);
				Call("PullDataIn", false);
			}
			catch (Validation v)
			{
				return v;
			}
			return null;
		}

		public Packet Data(string name)
		{
			return Get<Packet>(name);
		}

		/// <summary>
		/// Brings a tab to the front, as a click on it does.
		/// </summary>
		public void Page(string page)
		{
			// Selecting the page raises TabMain's selection events, and DoEvents lets whatever
			// they queue run before returning.
			Get<TabControl>("TabMain").SelectedTab = Get<TabPage>(page);
			Application.DoEvents();
		}

		/// <summary>
		/// A left mouse button going down or up on a control.
		/// </summary>
		public static void Mouse(Control c, bool down, int x, int y)
		{
			// Clicks is 1 and wheel delta is 0; the protected OnMouseDown or OnMouseUp is called
			// through reflection, so the control's own handlers run without a real mouse.
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
			typeof(Control).GetMethod(down ? "OnMouseDown" : "OnMouseUp", Any).Invoke(c, new object[] { e });
		}

		public static T Find<T>(Control root, string name) where T : Control
		{
			// Searches all descendants and takes the first match; a missing name throws because
			// the result array is empty.
			return (T)root.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Sets amounts in a FormView by age and presses OK.
		/// </summary>
		public static void EditView(Form view, int first, IDictionary<int, string> amounts)
		{
			DataGridView grid = Find<DataGridView>(view, "GridView");
			// The row index is the age minus the view's first age, so with first 62 the amount for
			// age 66 goes into row 4; column 1 holds the amount.
			foreach (KeyValuePair<int, string> a in amounts) grid.Rows[a.Key - first].Cells[1].Value = a.Value;
			Find<Button>(view, "PushOK").PerformClick();
		}
	}

	/// <summary>
	/// xUnit runs the tests of one collection one after another, so no two of these forms run at
	/// the same time.
	/// </summary>
	[Collection("Forms")]
	public class FormInputTests
	{
		static readonly DateTime Today = DateTime.Today;

		/// <summary>
		/// A plug-in rig with an agent surname, the client's names and age typed in, and the female
		/// radio checked.
		/// </summary>
		static FormRig Client(int age)
		{
			FormRig r = new FormRig();
			r.Type("TextAgentNameLast", "Agent");
			r.Type("TextClientNameFirst", "Ann");
			r.Type("TextClientNameLast", "Lee");
			r.Type("TextClientAge", age.ToString());
			r.Get<RadioButton>("RadioClientSexFemale").Checked = true;
			return r;
		}

		/// <summary>
		/// In the size menu, Largest is item 4, and the init file stores 4 as FontSize.
		/// </summary>
		[Fact]
		public void FontSize_ScalesTheWindowAndIsKept()
		{
			using (FormRig r = Client(62))
			{
				float before = r.Get<TextBox>("TextClientAge").Font.Size;
				MenuItem size = r.Get<MenuItem>("MainViewSize");
				r.Get<MenuItem>("MainViewSizeLargest").PerformClick();
				Assert.True(size.MenuItems[4].Checked);
				Assert.False(size.MenuItems[0].Checked);
				Assert.Equal(4, r.Get<InitFile>("Init").GetInt32("FontSize"));
				Assert.True(r.Get<TextBox>("TextClientAge").Font.Size > before);
			}
		}

		/// <summary>
		/// Checking the advisor box disables the broker group and clears its name; the agent name
		/// joins the first and last names with a space.
		/// </summary>
		[Fact]
		public void Advisor_AgentAndBrokerGoToThePerson()
		{
			using (FormRig r = Client(62))
			{
				r.Type("TextAgentNameFirst", "Bo");
				r.Type("TextBrokerName", "Broker Co");
				r.Check("CheckTaxAdvisor", true);
				Assert.False(r.Get<GroupBox>("GroupBroker").Enabled);
				Assert.Equal("", r.Text("TextBrokerName"));
				Assert.Null(r.Pull());
				Packet p = r.Data("DataPerson");
				Assert.Equal("Bo Agent", p.GetString("AgentName"));
				Assert.True(p.GetBoolean("AgentTaxAdvisor"));
				Assert.False(p.TestValue("BrokerName"));
				r.Check("CheckTaxAdvisor", false);
				r.Type("TextBrokerName", "Broker Co");
				Assert.Null(r.Pull());
				Assert.Equal("Broker Co", r.Data("DataPerson").GetString("BrokerName"));
				Assert.Equal(r.Get<MyState>("TheState").Default, r.Data("DataPerson").GetString("BrokerStateCode"));
			}
		}

		/// <summary>
		/// The birthdate is 31 December of the year 71 years back; the test expects 70 in the age
		/// box, in AgeStart and in the packet. ClientSex 1 comes from the female radio set in
		/// Client.
		/// </summary>
		[Fact]
		public void Client_BirthdateGivesTheAgeAndTheAgeRange()
		{
			using (FormRig r = Client(62))
			{
				r.Check("CheckClientDOB", true);
				r.Get<CtrlDate>("DateClientDOB").Value = new DateTime(Today.Year - 70, 1, 1).AddDays(-1);
				r.Handler("DateClientDOB_Leave");
				Assert.Equal("70", r.Text("TextClientAge"));
				Assert.Equal(70, r.Get<int>("AgeStart"));
				Assert.Null(r.Pull());
				Packet p = r.Data("DataPerson");
				Assert.Equal("Lee, Ann", p.GetString("ClientNameReverse"));
				Assert.Equal(70, p.GetInt32("ClientAge"));
				Assert.Equal(1, p.GetInt32("ClientSex"));
				Assert.True(p.TestValue("ClientDOB"));
				Assert.Equal(r.Get<MyState>("TheState").Default, p.GetString("ClientStateCode"));
			}
		}

		/// <summary>
		/// With a client aged 62, a death age of 60 is refused on the client tab, while 0 and 85
		/// pass.
		/// </summary>
		[Theory]
		[InlineData("60", false)]
		[InlineData("0", true)]
		[InlineData("85", true)]
		public void DeathAgeBelowAgeIsRefused(string death, bool ok)
		{
			using (FormRig r = Client(62))
			{
				r.Type("TextClientDeath", death);
				Validation v = r.Pull();
				Assert.Equal(ok, v == null);
				if (!ok)
				{
					Assert.Equal("The assumed age age death cannot be less than the age.", v.Message);
					Assert.Same(r.Get<TabPage>("PageClient"), v.TheTab);
				}
			}
		}

		/// <summary>
		/// The second dialog is cancelled, so its text is dropped and the first text stays, stored
		/// as UTF-8 bytes in the Notes file field.
		/// </summary>
		[Fact]
		public void Notes_EditedInTheirDialogAndKeptAsUtf8()
		{
			using (FormRig r = Client(62))
			{
				r.Expect<FormEditNotes>(d => { d.TextNotes.Text = "Café\r\nsecond"; d.DialogResult = DialogResult.OK; });
				r.Click("PushNotes");
				r.Expect<FormEditNotes>(d => { Assert.Equal("Café\r\nsecond", d.TextNotes.Text); d.TextNotes.Text = "gone"; d.DialogResult = DialogResult.Cancel; });
				r.Click("PushNotes");
				Assert.Null(r.Pull());
				Assert.Equal("Café\r\nsecond", Encoding.UTF8.GetString(r.Data("DataPerson").GetFile("Notes")));
			}
		}

		/// <summary>
		/// The host records each command it is asked and answers NoDescription. Because PushOK
		/// leaves the window open, Close is called to check that closing is refused while the
		/// description is empty and allowed once it is filled. The early return still disposes the
		/// rig.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Description_InUpdaterModeAsTheHostAsks(bool noDescription)
		{
			Packet describe = new Packet();
			Packet person = new Packet();
			person["AgentName"] = "Al Agent";
			person["ClientName"] = "Ann Lee";
			person["ClientAge"] = 62;
			List<string> asked = new List<string>();
			CallbackCredFormAction host = delegate (string command)
			{
				asked.Add(command);
				if (command == "NoDescription") return noDescription;
				return null;
			};
			using (FormRig r = new FormRig(BaseFormMode.Updater, host, describe, person, new Packet()))
			{
				TabControl tabs = r.Get<TabControl>("TabMain");
				Assert.Contains("NoDescription", asked);
				Assert.Equal(!noDescription, tabs.TabPages.Contains(r.Get<TabPage>("PageDescription")));
				Assert.False(tabs.TabPages.Contains(r.Get<TabPage>("PageClient")));
				if (noDescription) return;
				// The host's OK: refused while the description is empty.
				r.Click("PushOK");
				r.F.Close();
				Assert.Equal(new string[] { "Enter a description" }, r.Messages.ToArray());
				Assert.True(r.F.Visible);
				r.Type("TextDescription", "Roth for the Lees");
				r.Click("PushOK");
				r.F.Close();
				Assert.False(r.F.Visible);
				Assert.Equal("Roth for the Lees", r.Data("DataDescribe").GetString("Description"));
			}
		}

		/// <summary>
		/// Checking the spouse box enables the spouse panel with male preselected; SpouseSex is 0
		/// for male. A spouse death age of 64 against an age of 66 is refused, and unchecking the
		/// box clears the spouse name.
		/// </summary>
		[Fact]
		public void Spouse_NameAgeBirthdateAndChecks()
		{
			using (FormRig r = Client(62))
			{
				r.Check("CheckHasSpouse", true);
				Assert.True(r.Get<Panel>("PanelHasSpouse").Enabled);
				Assert.True(r.Get<RadioButton>("RadioSpouseSexMale").Checked);
				r.Get<ComboBox>("DropTaxStatus").SelectedIndex = 1;
				Validation v = r.Pull();
				Assert.Equal("Enter the spouse name.", v.Message);
				r.Type("TextSpouseNameFirst", "Sam");
				r.Type("TextSpouseAge", "66");
				r.Type("TextSpouseDeath", "64");
				Assert.Equal("The assumed age age death cannot be less than the age.", r.Pull().Message);
				r.Type("TextSpouseDeath", "90");
				// A spouse born after the picker's designed MaxDate (2007) is taken as given.
				r.Check("CheckSpouseDOB", true);
				r.Get<CtrlDate>("DateSpouseDOB").Value = new DateTime(Today.Year - 66, 1, 1).AddDays(-1);
				r.Handler("DateSpouseDOB_Leave");
				Assert.Equal("66", r.Text("TextSpouseAge"));
				Assert.Null(r.Pull());
				Packet d = r.Data("DataIn");
				Assert.True(d.GetBoolean("HasSpouse"));
				Assert.Equal("Sam", d.GetString("SpouseName"));
				Assert.Equal(66, d.GetInt32("SpouseAge"));
				Assert.Equal(0, d.GetInt32("SpouseSex"));
				r.Check("CheckHasSpouse", false);
				Assert.Equal("", r.Text("TextSpouseNameFirst"));
			}
		}

		/// <summary>
		/// Zoe, 9, then Al, 15, are added; the grid is indexed [column, row], with name in column 1
		/// and age in column 3. SelectedY 0 is grid row 2, so SelectedY 1 picks Zoe in row 3. The
		/// reply Yes confirms her removal.
		/// </summary>
		[Fact]
		public void Dependants_AddEditDeleteInTheGrid()
		{
			using (FormRig r = Client(62))
			{
				foreach (string[] kid in new string[][] { new string[] { "Zoe", "9" }, new string[] { "Al", "15" } })
				{
					r.Expect<global::RothForm.FormDepend>(d =>
					{
						FormRig.Find<TextBox>(d, "TextDependNameFirst").Text = kid[0];
						FormRig.Find<TextBox>(d, "TextDependAge").Text = kid[1];
						FormRig.Find<Button>(d, "PushOK").PerformClick();
					});
					r.Click("PushAdd");
				}
				CtrlLedger grid = r.Get<CtrlLedger>("GridDepend");
				// Oldest first; heading row 1, data from row 2, total row last.
				Assert.Equal("Al", grid[1, 2]);
				Assert.Equal("15", grid[3, 2]);
				Assert.Equal("Zoe", grid[1, 3]);
				Assert.Equal("Total:  2", grid[1, 4]);
				Assert.Equal(0, grid.SelectedY);
				r.Get<ComboBox>("DropTaxStatus").SelectedIndex = 3;
				Assert.Null(r.Pull());
				Assert.Equal(2, r.Data("DataIn").SizeArray("Dependent"));
				grid.SelectedY = 1;
				r.Reply(DialogResult.Yes);
				r.Click("PushDelete");
				Assert.Equal("Remove Zoe?", r.Messages[0]);
				Assert.Equal("Total:  1", grid[1, 3]);
				// Edit with no row picked opens nothing; a birthdate taken with Enter (no Leave) sets the age.
				grid.SelectedY = -1;
				// If this opened a dialog, the empty Expect queue would make Answer log it as
				// unexpected and cancel it.
				r.Click("PushEdit");
				grid.SelectedY = 0;
				r.Expect<global::RothForm.FormDepend>(d =>
				{
					FormRig.Find<CheckBox>(d, "CheckDependDOB").Checked = true;
					FormRig.Find<CtrlDate>(d, "DateDependDOB").Value = Today.AddYears(-20);
					FormRig.Find<Button>(d, "PushOK").PerformClick();
				});
				r.Click("PushEdit");
				Assert.Equal("20", grid[3, 2]);
			}
		}

		/// <summary>
		/// For a client of 62, the view lists ages 62 to 99, which is 38 rows. Commas and a dollar
		/// sign are accepted in amounts, and unchecking the stream drops the whole income array.
		/// </summary>
		[Fact]
		public void IncomeStream_EditedByAgeInFormView()
		{
			using (FormRig r = Client(62))
			{
				r.Check("CheckClientSecurity", true);
				r.Expect<global::RothForm.FormView>(v =>
				{
					Assert.Equal(38, FormRig.Find<DataGridView>(v, "GridView").Rows.Count);
					FormRig.EditView(v, 62, new Dictionary<int, string> { { 66, "24,000" }, { 99, "$1,000" } });
				});
				r.Click("PushClientSecurity");
				// A wrong amount keeps the editor open; Cancel then leaves the stream as it was.
				r.Expect<global::RothForm.FormView>(v =>
				{
					FormRig.EditView(v, 62, new Dictionary<int, string> { { 66, "abc" } });
					Assert.True(v.Visible);
					FormRig.Find<Button>(v, "PushCancel").PerformClick();
				});
				r.Click("PushClientSecurity");
				Assert.Equal("Enter an amount", r.Messages[0]);
				Assert.Null(r.Pull());
				Packet d = r.Data("DataIn");
				Assert.Equal(24000m, d.GetDecimal("ClientSecurityIncome", 66));
				Assert.Equal(1000m, d.GetDecimal("ClientSecurityIncome", 99));
				Assert.Equal(0m, d.GetDecimal("ClientSecurityIncome", 65));
				r.Check("CheckClientSecurity", false);
				Assert.Null(r.Pull());
				Assert.False(r.Data("DataIn").TestArray("ClientSecurityIncome"));
			}
		}

		/// <summary>
		/// With a spouse, only index 2 passes; with a dependant and no spouse, index 3 passes. The
		/// dependant is added straight to list_depend without its dialog.
		/// </summary>
		[Theory]
		[InlineData(false, 0, 1, "The filing status must be \"Single\"")]
		[InlineData(false, 1, 0, "The filing status must be \"Head of household\"")]
		[InlineData(true, 0, 0, "The filing status must be \"Married filing jointly\" or \"Married filing separately\"")]
		[InlineData(true, 0, 3, "The filing status must be \"Married filing jointly\" or \"Married filing separately\"")]
		[InlineData(true, 0, 2, null)]
		[InlineData(false, 1, 3, null)]
		public void FilingStatusMustFitTheHousehold(bool spouse, int dependants, int status, string message)
		{
			using (FormRig r = Client(62))
			{
				if (spouse)
				{
					r.Check("CheckHasSpouse", true);
					r.Type("TextSpouseNameFirst", "Sam");
				}
				if (dependants > 0) r.Get<ArrayList>("list_depend").Add(new Packet());
				ComboBox drop = r.Get<ComboBox>("DropTaxStatus");
				drop.SelectedIndex = status;
				Validation v = r.Pull();
				Assert.Equal(message, (v == null) ? null : v.Message);
				if (v != null) Assert.Same(drop, v.TheControl);
			}
		}

		/// <summary>
		/// An inflation of 25 is stored as 10 and a bump rate of -40 as -15; the deduction stays as
		/// typed.
		/// </summary>
		[Fact]
		public void TaxAssumptions_ClampedAndSent()
		{
			using (FormRig r = Client(62))
			{
				r.Check("CheckTaxDeduct", true);
				r.Type("TextTaxDeduct", "12500");
				r.Type("TextTaxInflation", "25");
				r.Type("TextTaxBumpRate", "-40");
				Assert.Null(r.Pull());
				Packet d = r.Data("DataIn");
				Assert.True(d.GetBoolean("CanDeduct"));
				Assert.Equal(12500m, d.GetDecimal("TaxDeduct"));
				Assert.Equal(10m, d.GetDecimal("TaxInflation"));
				Assert.Equal(-15m, d.GetDecimal("TaxBumpRate"));
			}
		}

		/// <summary>
		/// A newly enabled plan shows $0; a rate of 14 is stored as 10. The withdrawal view starts
		/// at age 60 and lists ages 60 to 99, which is 40 rows.
		/// </summary>
		[Fact]
		public void Accounts_ValuesAndSchedules()
		{
			using (FormRig r = Client(55))
			{
				r.Check("CheckPlan", true);
				Assert.Equal("$0", r.Text("TextPlanValue"));
				r.Type("TextPlanValue", "250000");
				r.Type("TextPlanRate", "14");
				r.Expect<global::RothForm.FormView>(v => FormRig.EditView(v, 55, new Dictionary<int, string> { { 56, "5,000" } }));
				r.Click("PushPlanIn");
				// Qualified withdrawals start at 60.
				r.Expect<global::RothForm.FormView>(v =>
				{
					Assert.Equal(40, FormRig.Find<DataGridView>(v, "GridView").Rows.Count);
					FormRig.EditView(v, 60, new Dictionary<int, string> { { 70, "9,000" } });
				});
				r.Click("PushPlanOut");
				Assert.Null(r.Pull());
				Packet d = r.Data("DataIn");
				Assert.Equal(250000m, d.GetDecimal("PlanValue"));
				Assert.Equal(10m, d.GetDecimal("PlanRate"));
				Assert.Equal(5000m, d.GetDecimal("PlanDeposit", 56));
				Assert.Equal(9000m, d.GetDecimal("PlanWithdrawal", 70));
				r.Check("CheckPlan", false);
				Assert.Null(r.Pull());
				Assert.False(r.Data("DataIn").TestValue("PlanValue"));
			}
		}

		/// <summary>
		/// With a 150,000 balance at 6%, a payment of 1000 gives 270 remaining payments. A payment
		/// of 100 or 0 leaves the count blank, and Pull then reports on the balance box.
		/// </summary>
		[Theory]
		[InlineData("1000", "270")]
		[InlineData("100", "")]
		[InlineData("0", "")]
		public void Mortgage_PaymentsRemaining(string payment, string count)
		{
			using (FormRig r = Client(62))
			{
				r.Type("TextHomeValue", "400000");
				Assert.True(r.Get<Panel>("PanelHome").Enabled);
				r.Type("TextMortBalance", "150000");
				r.Type("TextMortRate", "6");
				r.Type("TextMortPayment", payment);
				Assert.Equal(count, r.Text("TextMortCount"));
				Validation v = r.Pull();
				if (count.Length == 0)
				{
					Assert.Equal("Enter valid mortgage parameters.", v.Message);
					Assert.Same(r.Get<TextBox>("TextMortBalance"), v.TheControl);
				}
				else
				{
					Assert.Null(v);
					Assert.Equal(3, r.Data("DataIn").GetInt32("HomeMortMode"));
					Assert.Equal(1000m, r.Data("DataIn").GetDecimal("HomeMortPayment"));
				}
			}
		}
			/// <summary>
		/// A stored case: a single man of 60 (to 85) in NM with Social Security from 66, a
		/// 300,000 plan at 5%, savings at 3%, a 400,000 home and, when amount > 0, one conversion
		/// into ALD5 dated today, its tax paid from the other assets.
		/// </summary>
		static FormRig Stored(decimal saving, decimal amount)
		{
			// Social Security of 24,000 is set for every age from 66 to 99; the conversion, when
			// present, goes in slot 0 of the Conversion array. The rig runs in plug-in mode with
			// no host and no description.
			Packet person = new Packet();
			person["AgentNameLast"] = "Agent";
			person["ClientNameFirst"] = "Ben";
			person["ClientNameLast"] = "Cole";
			person["ClientAge"] = 60;
			person["ClientLifeExpAge"] = 85;
			person["ClientStateCode"] = "NM";
			Packet din = new Packet();
			din["HasClientSecurity"] = true;
			for (int a = 66; a < 100; a++) din["ClientSecurityIncome", a] = 24000m;
			din["HasPlan"] = true;
			din["PlanValue"] = 300000m;
			din["PlanRate"] = 5m;
			din["HasSaving"] = true;
			din["SavingValue"] = saving;
			din["SavingRate"] = 3m;
			din["HomeValue"] = 400000m;
			din["HomeRate"] = 3m;
			if (amount > 0)
			{
				Packet c = new Packet();
				c["Description"] = "Roth annuity";
				c["Amount"] = amount;
				c["Date"] = Today;
				c["ProductIndex"] = "ALD5";
				c["NameProduct"] = "ALD5";
				din["Conversion", 0] = c;
			}
			return new FormRig(BaseFormMode.PlugIn, null, null, person, din);
		}

		/// <summary>
		/// A desired income of 30,000 is entered for ages 60 to 99, then the find dialog is
		/// accepted. Each withdrawal must equal the Shortage plus the Minimum for that age, rounded
		/// to whole dollars, or 0 where there is no shortage.
		/// </summary>
		[Fact]
		public void FindWithdrawals_FromTheDesiredIncome()
		{
			using (FormRig r = Stored(100000m, 0m))
			{
				r.Expect<global::RothForm.FormView>(v =>
				{
					Assert.Equal("Find Withdrawals", v.Text);
					Dictionary<int, string> want = new Dictionary<int, string>();
					for (int a = 60; a < 100; a++) want[a] = "30,000";
					FormRig.EditView(v, 60, want);
				});
				r.Expect<global::RothForm.FormFindWith>(d => FormRig.Find<Button>(d, "PushOK").PerformClick());
				r.Click("PushPlanFind");
				Packet find = r.Data("FindOut").GetPacket("Find");
				Assert.Null(r.Pull());
				Packet d_in = r.Data("DataIn");
				Assert.Equal(30000m, d_in.GetDecimal("DesiredIncome", 70));
				Assert.False(d_in.GetBoolean("PlanReinvest"));
				decimal total = 0;
				for (int a = 60; a < 100; a++)
				{
					decimal need = find.GetDecimal("Shortage", a);
					decimal want = (need > 0) ? Math.Round(need + find.GetDecimal("Minimum", a), 0) : 0m;
					Assert.Equal(want, d_in.GetDecimal("PlanWithdrawal", a));
					total += want;
				}
				Assert.True(total > 0);
			}
		}

		/// <summary>
		/// Opening the Roth tab runs the calculation without any message box. The boxes show the
		/// DataOut totals as whole dollars, income is the default graph, and both pictures are
		/// drawn.
		/// </summary>
		[Fact]
		public void RothTab_CalculatesAndShowsBeforeAndAfter()
		{
			using (FormRig r = Stored(100000m, 50000m))
			{
				Assert.Equal("Roth annuity", r.Get<CtrlLedger>("GridConvert")[1, 2]);
				r.Page("PageRoth");
				Assert.Empty(r.Messages);
				Packet o = r.Data("DataOut");
				Assert.Equal(TextForm.SetDollar(o.GetPacket("Before").GetDecimal("TotalGross"), 0), r.Text("TextBeforeGross"));
				Assert.Equal(TextForm.SetDollar(o.GetPacket("After").GetDecimal("TotalBalance"), 0), r.Text("TextAfterBalance"));
				Assert.Equal(TextForm.SetDollar(o.GetDecimal("TotalCost"), 0), r.Text("TextTotalCost"));
				Assert.True(o.GetDecimal("TotalCost") > 0);
				Assert.NotEqual(r.Text("TextBeforeDue"), r.Text("TextAfterDue"));
				Assert.True(r.Get<RadioButton>("RadioGraphIncome").Checked);
				Assert.NotNull(r.Get<PictureBox>("PictureBefore").Image);
				Assert.NotNull(r.Get<PictureBox>("PictureAfter").Image);
			}
		}

		// At the smallest font size the graphs stay inside the tab and each total beside its label.
		[Fact]
		public void RothTab_TotalsLaidOutBesideTheirLabels()
		{
			using (FormRig r = Stored(100000m, 50000m))
			{
				r.Call("FontSizeChange", 0);
				r.Page("PageRoth");
				Assert.True(r.Get<Panel>("PanelGraph").Right <= r.Get<TabPage>("PageRoth").ClientSize.Width);
				foreach (string side in new string[] { "Before", "After" })
					foreach (string total in new string[] { "Gross", "Due", "Invest", "Payment", "Net", "Balance" })
						Assert.Equal(r.Get<Label>("Label" + side + total).Top, r.Get<Label>("Text" + side + total).Top);
			}
		}

		/// <summary>
		/// With 1,000 in savings, the tax on a 250,000 conversion gives error code 300. Taking the
		/// reduction stores the error answer rounded down to whole dollars; for example, 1234.6
		/// minus 0.499 rounds to 1234. The conversion dialog that follows is cancelled.
		/// </summary>
		[Fact]
		public void UnfundableTax_OffersALowerAmount()
		{
			using (FormRig r = Stored(1000m, 250000m))
			{
				r.Expect<global::RothForm.FormCalcError>(d =>
				{
					Assert.True(FormRig.Find<Button>(d, "PushOK").Bottom <= d.ClientSize.Height);
					FormRig.Find<CheckBox>(d, "CheckReduce").Checked = true;
					FormRig.Find<Button>(d, "PushOK").PerformClick();
				});
				// The error then opens the conversion for editing.
				r.Expect<global::RothForm.FormConversion>(d => d.DialogResult = DialogResult.Cancel);
				r.Page("PageRoth");
				// The error answer is rounded down to whole dollars and compared below with the
				// amount now stored in the first conversion.
				decimal answer = Math.Round(r.Data("DataOut").GetDecimal("ErrorAnswer") - 0.499m, 0);
				Assert.Equal(300, r.Data("DataOut").GetInt32("ErrorCode"));
				Packet c = (Packet)r.Get<ArrayList>("list_convert")[0];
				Assert.Equal(answer, c.GetDecimal("Amount"));
				Assert.True(answer < 250000m && answer > 0);
				Assert.Empty(r.Messages);
			}
		}

		/// <summary>
		/// The tax panel shows only for the tax graph, and its slider runs from 60 to 84. Moving it
		/// to 70 stores 70 as Age slot 0. Pressing the Before picture opens the graph view, where
		/// the title is dragged from its own position to a quarter of the width and height; the new
		/// layout is saved under LayoutTaxBefore.
		/// </summary>
		[Fact]
		public void ComparisonGraphs_SwitchSlideAndKeepTheLayout()
		{
			using (FormRig r = Stored(100000m, 50000m))
			{
				r.Page("PageRoth");
				PictureBox before = r.Get<PictureBox>("PictureBefore");
				Image income = before.Image;
				r.Get<RadioButton>("RadioGraphBalance").Checked = true;
				Assert.NotSame(income, before.Image);
				Assert.False(r.Get<Panel>("PanelGraphTax").Visible);
				r.Get<RadioButton>("RadioGraphTax").Checked = true;
				Assert.True(r.Get<Panel>("PanelGraphTax").Visible);
				TrackBar track = r.Get<TrackBar>("TrackGraphTax");
				Assert.Equal(60, track.Minimum);
				Assert.Equal(84, track.Maximum);
				track.Value = 70;
				Assert.Equal(70, r.Get<Packet>("DataOptGraph").GetInt32("Age", 0));
				r.Expect<FormGraphView>(v =>
				{
					PictureBox p = FormRig.Find<PictureBox>(v, "PictureGraph");
					Graph g = r.Get<Graph>("GraphTaxBefore");
					FormRig.Mouse(p, true, (int)(g.TitleX * p.Width), (int)(g.TitleY * p.Height));
					FormRig.Mouse(p, false, p.Width / 4, p.Height / 4);
					FormRig.Find<Button>(v, "PushOK").PerformClick();
				});
				FormRig.Mouse(before, true, 5, 5);
				string layout = r.Get<InitFile>("Init").GetString("LayoutTaxBefore");
				Assert.Contains("TitleX=0.25", layout);
				Assert.Equal(layout, r.Get<Graph>("GraphTaxBefore").Layout);
			}
		}
	}
}
