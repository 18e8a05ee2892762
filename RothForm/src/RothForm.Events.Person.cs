/*
 * Handles the main form's menus, tab switches and person-entry controls. Nearly every edit calls
 * NoValue, which always sets QuoteDirty and, when ValidValue is still true, clears it and runs
 * NoRothMake, NoGraphMake and NoOutput. Those calls drop the cached results, graphs, canvas and
 * preview, so later calls rebuild them. Switching tabs rebuilds only what the chosen page needs,
 * through DoRothShow, DoGraphShow, DoPreview or DoValue. Dialog editors (pool, notes, dependents,
 * life expectancy quiz) change form state only when their dialog returns OK. Each dialog is scaled
 * by the current font_size through GetFontFactor.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.IO.Compression;
using System.Windows.Forms;
using System.Drawing;

using Library;

namespace RothForm
	{
	public partial class RothForm : BaseForm
		{
/// <summary>
/// File menu
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void MainFileNew_Click(object sender, EventArgs e)
			{
			// StoreReset and StoreNew run only when StoreResolve returns true. A false result
			// leaves the current data and store as they were.
			if (StoreResolve())
				{
				StoreReset();
				StoreNew();
				}
			}
		private void MainFileOpen_Click(object sender, EventArgs e)
			{
			// Loading is gated by the same StoreResolve check as New, so a false result keeps the
			// open data.
			if (StoreResolve())
				{
				StoreLoad();
				}
			}
		private void MainFileSave_Click(object sender, EventArgs e)
			{
			// Saving waits on DoValue, so nothing is stored when the value pass reports failure.
			if (DoValue())
				{
				StoreSave();
				}
			}
		private void MainFileSaveDefault_Click(object sender, EventArgs e)
			{
			// The same four pulls, each with true, run before StoreSaveDefault in the Normal
			// branch of RothForm_Closing. The saved defaults therefore match what is on the
			// controls at this moment.
			PullDataDescribe(true);
			PullDataPerson(true);
			PullDataIn(true);
			PullDataOptPrint(true);
			StoreSaveDefault();
			}
		private void MainFileBackup_Click(object sender, EventArgs e)
			{
			// Backup and Restore get this form as owner, the Init settings and the font factor for
			// the current font_size.
			TheStore.Backup(this, Init,	GetFontFactor(GetFontSize()));
			}
		private void MainFileRestore_Click(object sender, EventArgs e)
			{
			TheStore.Restore(this, Init, GetFontFactor(GetFontSize()));
			}
		private void MainFileUpdate_Click(object sender, EventArgs e)
			{
			// Beta builds see a notice and return before the update question is ever asked.
			if (IsBetaUpgrade)
				{
				MessageBox.Show(this, "This beta version of the software cannot use internet update.",
					"Beta Version", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
				}
			// Only a Yes answer sets DialogResult. Any other answer leaves the form's DialogResult
			// untouched.
			if (AppUpdate.UpdateAsk(this, GetFontFactor(GetFontSize()), p_setup,
				false) == DialogResult.Yes)
				{
				// Have the main program load the new data soon after
				// the other (messy) parts of the program are disposed
				DialogResult = DialogResult.Ignore;
				}
			}
		private void MainFileExit_Click(object sender, EventArgs e)
			{
			// Cancel reaches RothForm_Closing, which acts by Mode. Normal pulls the data and saves
			// defaults, Store asks StoreResolve and cancels the close when it returns false, and
			// Modal validates only when DialogResult is OK, so Cancel skips the output checks.
			DialogResult = DialogResult.Cancel;
			}
/// <summary>
/// Products menu
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void MainProductsPool_Click(object sender, System.EventArgs e)
			{
			// The pool dialog is given pool_list and the current font factor. Nothing changes
			// unless it returns OK.
			FormPool form = new FormPool(GetFontFactor(GetFontSize()), pool_list);
			form.Init.Parent = Init;
			if (form.ShowDialog(this) == DialogResult.OK)
				{
				NoValue();
				EventNewPool();
				// The Roth page is redrawn here because TabMain_SelectedIndexChanged fires only on
				// a tab change, and NoValue has just cleared the shown results. The name test
				// ignores case.
				if (string.Compare(TabMain.SelectedTab.Name, "PageRoth", true)==0)
					{
					DoRothShow();
					}
				}
			}
/// <summary>
/// Font size menu
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void MainViewSizeSmallest_Click(object sender, System.EventArgs e)
			{
			// The index passed to FontSizeChange is the position of the menu item that
			// FontSizeMenu will check. Smallest is 0 and Largest is 4, so Medium passes 2 and the
			// third item under MainViewSize gets the check.
			FontSizeChange(0);
			}
		private void MainViewSizeSmall_Click(object sender, System.EventArgs e)
			{
			FontSizeChange(1);
			}
		private void MainViewSizeMedium_Click(object sender, System.EventArgs e)
			{
			FontSizeChange(2);
			}
		private void MainViewSizeLarge_Click(object sender, System.EventArgs e)
			{
			FontSizeChange(3);
			}
		private void MainViewSizeLargest_Click(object sender, System.EventArgs e)
			{
			FontSizeChange(4);
			}
/// <summary>
/// Help contents
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void MainHelpContents_Click(object sender, System.EventArgs e)
			{
			ShowHelpFile(string.Empty);
			}
/// <summary>
/// Help tutorial
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void MainHelpTutorial_Click(object sender, System.EventArgs e)
			{
			ShowTutorial();
			}
/// <summary>
/// Help about
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void MainHelpAbout_Click(object sender, System.EventArgs e)
			{
			// The About dialog shows the CRecord fields as they stand. RPath and RName are joined
			// by plain concatenation, so RPath must end with a separator if one is needed.
			string code = CRecord.code;
			string date_on = CRecord.date_on;
			string date_off = CRecord.date_off;
			FormAbout form = new FormAbout(RPath + RName, code, date_on, date_off, UpdateNext, CompanyLink);
			form.Text = "About " + NameProduct;
			form.ShowDialog(this);
			}
/// <summary>
/// Tab switch
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void TabMain_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			// IsHandleCreated skips tab events raised before the window exists. lock_error is
			// nonzero while DoOutput moves to the tab that failed validation, so that move does
			// not start another rebuild from inside DoOutput. DoEvents lets pending messages run
			// before the possibly long work below.
			if (IsHandleCreated && lock_error == 0)
				{
				Application.DoEvents();

				// Pages not named here, such as the description and person pages, cause no work on
				// selection.
				switch (TabMain.SelectedTab.Name)
					{
					case "PageRoth":
						DoRothShow();
						break;
					case "PageGraph":
						DoGraphShow();
						break;
					case "PagePreview":
						// DoPreview calls DoOutput, which calls DoValue when output is not valid.
						// Selecting the preview page therefore rebuilds every invalidated stage in
						// order.
						DoPreview();
						break;
					case "PagePresent":
						// The presentation page needs only the values, not the printed canvas.
						DoValue();
						break;
					}
				}
			}
/// <summary>
/// Completed agent name entries
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void TextAgentNameFirst_TextChanged(object sender, System.EventArgs e)
			{
			// Once ValidValue is false, further NoValue calls only set QuoteDirty again, so
			// repeated keystrokes cost little.
			NoValue();
			}
		private void TextAgentNameMiddle_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextAgentNameLast_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void CheckTaxAdvisor_CheckedChanged(object sender, System.EventArgs e)
			{
			// Besides invalidating, the tax advisor box calls ResolveBroker so the broker section
			// follows the new check state.
			NoValue();
			ResolveBroker();
			}
/// <summary>
/// Completed agent address entries
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void TextAgentAgency_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextAgentAddress_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextAgentCity_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void DropAgentState_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextAgentZip_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
/// <summary>
/// Contact methods
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void TextAgentPhone_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextAgentEMail_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextAgentLicense_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
/// <summary>
/// Broker info
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void TextBrokerName_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextBrokerAddress_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextBrokerCity_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void DropBrokerState_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextBrokerZip_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextBrokerPhone_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
/// <summary>
/// Person name
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void TextClientNameFirst_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextClientNameMiddle_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextClientNameLast_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
/// <summary>
/// Mailing address
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void TextClientAddress_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextClientCity_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void DropClientState_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			// The cast requires every item in the state list to be a StateItem. Picking the state
			// that TheState already holds does nothing, so the state-dependent refresh runs only
			// on a real change.
			if (TheState.Changed(((StateItem)DropClientState.SelectedItem)))
				{
				NoValue();
				EventNewState();
				}
			}
		private void TextClientZip_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
/// <summary>
/// Contact methods
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void TextClientPhone_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextClientEMail_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
/// <summary>
/// Birth date
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void CheckClientDOB_CheckedChanged(object sender, System.EventArgs e)
			{
			NoValue();
			// NoValue runs first, then ResolveClientDOB gets the new check state to adjust the
			// birth-date controls.
			ResolveClientDOB(CheckClientDOB.Checked);
			}
		private void DateClientDOB_ValueChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void DateClientDOB_Leave(object sender, System.EventArgs e)
			{
			// The age text is overwritten with AgeLast only when TheAge reports a new birth date.
			// Writing it fires TextClientAge_TextChanged, which calls NoValue once more before
			// EventNewAge.
			if (TheAge.Changed(DateClientDOB.Value))
				{
				TextClientAge.Text = TextForm.SetInteger(TheAge.AgeLast);
				NoValue();
				EventNewAge();
				}
			}
		private void TextClientAge_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextClientAge_Leave(object sender, System.EventArgs e)
			{
			// Format
			TextClientAge.Text = TextForm.SetInteger(TextForm.GetInt32(TextClientAge.Text));
			// The text is normalized first and then parsed again, so TheAge.Changed sees the same
			// integer the box now shows. Retyping the age already held skips EventNewAge.
			if (TheAge.Changed(TextForm.GetInt32(TextClientAge.Text)))
				{
				NoValue();
				EventNewAge();
				}
			}
		private void TextClientDeath_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextClientDeath_Leave(object sender, System.EventArgs e)
			{
			// Leaving the box only reformats it. Invalidation already happened in
			// TextClientDeath_TextChanged.
			TextClientDeath.Text = TextForm.SetInteger(TextForm.GetInt32(TextClientDeath.Text));
			}
/// <summary>
/// Calculate an age estimate
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void PushClientEstimate_Click(object sender, System.EventArgs e)
			{
			// Life expectancy variables
			Packet pack_in = new Packet();
			// Names are trimmed before PersonName builds the full and reversed forms. All of these
			// go into pack_in beside the raw parts.
			string first = TextClientNameFirst.Text.Trim();
			string middle = TextClientNameMiddle.Text.Trim();
			string last = TextClientNameLast.Text.Trim();
			string name = PersonName.NameFull(first, middle, last);
			string name_reverse = PersonName.NameFullReverse(first, middle, last);
			pack_in["ClientNameFirst"] = first;
			pack_in["ClientNameMiddle"] = middle;
			pack_in["ClientNameLast"] = last;
			pack_in["ClientName"] = name;
			pack_in["ClientNameReverse"] = name_reverse;
			// A state must be selected, because its code and name are read straight from
			// SelectedItem.
			StateItem state = (StateItem)DropClientState.SelectedItem;
			pack_in["ClientStateCode"] = state.StateCode;
			pack_in["ClientStateName"] = state.StateName;
			// ClientDOB is added only when the birth-date box is checked. Otherwise the packet has
			// no ClientDOB key at all.
			if (CheckClientDOB.Checked)
				{
				pack_in["ClientDOB"] = DateClientDOB.Value;
				}
			pack_in["ClientAge"] = TextForm.GetInt32(TextClientAge.Text);
			// Any sex other than male, including neither radio checked, is sent as 1.
			if (RadioClientSexMale.Checked)
				{
				pack_in["ClientSex"] = 0;
				}
			else
				{
				pack_in["ClientSex"] = 1;
				}
			// Process
			Packet data_in = new Packet();
			// data_in starts from the stored client_quiz answers, then takes pack_in. The quiz
			// therefore opens with earlier answers and the current form fields.
			data_in.Import(client_quiz);
			data_in.Import(pack_in);
			// Cancelling the quiz leaves client_quiz and the death age as they were.
			if (DoPresentation("LifeExpQuiz", data_in) == DialogResult.OK)
				{
				// Packet validate
				data_in.DropPacket(pack_in);
				client_quiz.Reset();
				client_quiz.Import(data_in);
				// Estimate
				TextClientDeath.Text = TextForm.SetInteger(client_quiz.GetInt32("LifeExpCalcAge"));
				NoValue();
				}
			}
/// <summary>
/// Client sex
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void RadioClientSexMale_CheckedChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void RadioClientSexFemale_CheckedChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
/// <summary>
/// Notes
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void PushNotes_Click(object sender, System.EventArgs e)
			{
			FormEditNotes form = new FormEditNotes(GetFontFactor(GetFontSize()));
			form.Init.Parent = Init;
			// The dialog edits a copy of client_notes in its text box. The field changes only on
			// OK.
			form.TextNotes.Text = client_notes;
			if (form.ShowDialog(this) == DialogResult.OK)
				{
				client_notes = form.TextNotes.Text;
				NoValue();
				}
			}
/// <summary>
/// Description
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void TextDescription_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
/// <summary>
/// Has spouse radio
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void CheckHasSpouse_CheckedChanged(object sender, System.EventArgs e)
			{
			// This handler resolves the spouse controls before invalidating, the reverse of the
			// client birth-date handler. No dependency between the two steps is visible here.
			ResolveHasSpouse();
			NoValue();
			}
/// <summary>
/// Spouse name
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void TextSpouseNameFirst_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextSpouseNameMiddle_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextSpouseNameLast_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
/// <summary>
/// Birth date
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void CheckSpouseDOB_CheckedChanged(object sender, System.EventArgs e)
			{
			// ResolveSpouseDOB takes no argument, unlike ResolveClientDOB, and reads the check box
			// itself.
			ResolveSpouseDOB();
			NoValue();
			}
		private void DateSpouseDOB_ValueChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void DateSpouseDOB_Leave(object sender, System.EventArgs e)
			{
			// No NoValue call is needed here, because DateSpouseDOB_ValueChanged already
			// invalidated on every date change.
			ResolveSpouseAge();
			}
		private void TextSpouseAge_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextSpouseAge_Leave(object sender, System.EventArgs e)
			{
			// The spouse age is only reformatted on leave. There is no TheAge comparison or age
			// event as on the client side.
			TextSpouseAge.Text = TextForm.SetInteger(TextForm.GetInt32(TextSpouseAge.Text));
			}
		private void TextSpouseDeath_TextChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void TextSpouseDeath_Leave(object sender, System.EventArgs e)
			{
			TextSpouseDeath.Text = TextForm.SetInteger(
				TextForm.GetInt32(TextSpouseDeath.Text));
			}
/// <summary>
/// Calculate an age estimate
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void PushSpouseEstimate_Click(object sender, System.EventArgs e)
			{
			// Life expectancy variables
			Packet pack_in = new Packet();
			string first = TextSpouseNameFirst.Text.Trim();
			string middle = TextSpouseNameMiddle.Text.Trim();
			string last = TextSpouseNameLast.Text.Trim();
			string name = PersonName.NameFull(first, middle, last);
			string name_reverse = PersonName.NameFullReverse(first, middle, last);
			// The spouse is sent under the same Client keys the client quiz uses, so one
			// LifeExpQuiz presentation serves both people.
			pack_in["ClientNameFirst"] = first;
			pack_in["ClientNameMiddle"] = middle;
			pack_in["ClientNameLast"] = last;
			pack_in["ClientName"] = name;
			pack_in["ClientNameReverse"] = name_reverse;
			// The spouse quiz also takes its state from the client's state drop-down.
			StateItem state = (StateItem)DropClientState.SelectedItem;
			pack_in["ClientStateCode"] = state.StateCode;
			pack_in["ClientStateName"] = state.StateName;
			if (CheckSpouseDOB.Checked)
				{
				pack_in["ClientDOB"] = DateSpouseDOB.Value;
				}
			pack_in["ClientAge"] = TextForm.GetInt32(TextSpouseAge.Text);
			if (RadioSpouseSexMale.Checked)
				{
				pack_in["ClientSex"] = 0;
				}
			else
				{
				pack_in["ClientSex"] = 1;
				}
			// Process
			Packet data_in = new Packet();
			// The flow matches PushClientEstimate, but answers persist in spouse_quiz and the
			// result goes to TextSpouseDeath.
			data_in.Import(spouse_quiz);
			data_in.Import(pack_in);
			if (DoPresentation("LifeExpQuiz", data_in) == DialogResult.OK)
				{
				// Packet validate
				data_in.DropPacket(pack_in);
				spouse_quiz.Reset();
				spouse_quiz.Import(data_in);
				// Estimate
				TextSpouseDeath.Text = TextForm.SetInteger(spouse_quiz.GetInt32("LifeExpCalcAge"));
				NoValue();
				}
			}
/// <summary>
/// Spouse sex
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void RadioSpouseSexMale_CheckedChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
		private void RadioSpouseSexFemale_CheckedChanged(object sender, System.EventArgs e)
			{
			NoValue();
			}
/// <summary>
/// Filling the dependent rows
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void GridDepend_FontChanged(object sender, System.EventArgs e)
			{
			// The rows are refilled with the current selection index, so the selected dependent
			// stays selected after a font change.
			DependentFill(GridDepend.SelectedY);
			}
/// <summary>
/// Double-click to edit
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void GridDepend_DoubleClick(object sender, System.EventArgs e)
			{
			// The cursor's screen position minus the grid's screen origin gives grid-relative
			// coordinates. With the cursor at (500,300) and the grid origin at (420,250), the grid
			// is asked about (80,50).
			Point p_mouse = Cursor.Position;
			Point p_grid = GridDepend.PointToScreen(Point.Empty);
			// Get the client coordinates
			int x_mouse = p_mouse.X - p_grid.X;
			int y_mouse = p_mouse.Y - p_grid.Y;
			// Get col, row
			int grid_col = 0;
			int grid_row = 0;
			// HitTest fills grid_col and grid_row through the ref arguments. Both start at 0, and
			// a row of 0 leads to no edit.
			GridDepend.HitTest(x_mouse, y_mouse, ref grid_col, ref grid_row);
			// Edit if row exists
			if (grid_row != 0)
				{
				// The edit runs through PushEdit_Click, which reads GridDepend.SelectedY. The
				// hit-tested row only decides whether editing happens.
				PushEdit.PerformClick();
				}
			}
/// <summary>
/// Add dependent to list
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void PushAdd_Click(object sender, System.EventArgs e)
			{
			FormDepend form = new FormDepend(GetFontFactor(GetFontSize()));
			// Help requests raised inside the dependent dialog are routed to this form's
			// ShowHelpFile.
			form.ShowHelpFile += new CallbackShowHelpFile(ShowHelpFile);
			form.Init.Parent = Init;
			// A new dependent starts as an empty Packet.
			form.Data = new Packet();
			if (form.ShowDialog(this) == DialogResult.OK)
				{
				// Add
				list_depend.Add(form.Data);
				// The new packet is appended, then DependentSort moves it and returns its sorted
				// index. DependentFill then selects that index. With three dependents, the new one
				// starts at index 3 and may end at, say, 1, which becomes the selected row.
				int i_new = DependentSort(list_depend.Count - 1);
				DependentFill(i_new);
				NoValue();
				}
			}
/// <summary>
/// Edit an existing dependent
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void PushEdit_Click(object sender, System.EventArgs e)
			{
			int y_pick = GridDepend.SelectedY;
			// SelectedY is -1 when no row is selected, and then there is nothing to edit.
			if (y_pick == -1) return;
			FormDepend form = new FormDepend(GetFontFactor(GetFontSize()));
			form.ShowHelpFile += new CallbackShowHelpFile(ShowHelpFile);
			form.Init.Parent = Init;
			// The dialog receives the list's own Packet object, not a new one.
			form.Data = (Packet)(list_depend[y_pick]);
			if (form.ShowDialog(this) == DialogResult.OK)
				{
				// Update list
				list_depend[y_pick] = form.Data;
				// Resort the existing rows
				y_pick = DependentSort(y_pick);
				DependentFill(y_pick);
				NoValue();
				}
			}
/// <summary>
/// Remove an existing dependent
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void PushDelete_Click(object sender, System.EventArgs e)
			{
			// Deletion needs a selected row, -1 meaning none.
			int y_pick = GridDepend.SelectedY;
			if (y_pick != -1)
				{
				// Confirm removal
				Packet pack = (Packet)list_depend[y_pick];
				// The confirmation names the dependent from its Name value.
				string name	= pack.GetString("Name");
				// Ask
				if (MessageBox.Show(this, "Remove " + name + "?", "Confirm",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question)
					== DialogResult.Yes)
					{
					// Remove and reset
					list_depend.RemoveAt(y_pick);
					// After removal the selection returns to the first row, wherever the deleted
					// row was.
					DependentFill(0);
					NoValue();
					}
				}
			}
/// <summary>
/// Client average amount checkbox
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void CheckClientSecurity_CheckedChanged(object sender, System.EventArgs e)
			{
			// Each income check box resolves its own controls before invalidating.
			ResolveHasClientSecurity();
			NoValue();
			}
		private void CheckClientBenefit_CheckedChanged(object sender, System.EventArgs e)
			{
			ResolveHasClientBenefit();
			NoValue();
			}
		private void CheckClientSalary_CheckedChanged(object sender, System.EventArgs e)
			{
			ResolveHasClientSalary();
			NoValue();
			}
		private void CheckClientAnnuity_CheckedChanged(object sender, System.EventArgs e)
			{
			ResolveHasClientAnnuity();
			NoValue();
			}
		private void CheckClientOther_CheckedChanged(object sender, System.EventArgs e)
			{
			ResolveHasClientOther();
			NoValue();
			}
/// <summary>
/// Client average amount push
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void PushClientSecurity_Click(object sender, System.EventArgs e)
			{
			// Client income views span AgeStart to AgeStop.
			ViewIncome(client_security, LabelClientSecurity.Text, AgeStart, AgeStop);
			}
		private void PushClientBenefit_Click(object sender, System.EventArgs e)
			{
			ViewIncome(client_benefit, LabelClientBenefit.Text, AgeStart, AgeStop);
			}
		private void PushClientSalary_Click(object sender, System.EventArgs e)
			{
			ViewIncome(client_salary, LabelClientSalary.Text, AgeStart, AgeStop);
			}
		private void PushClientAnnuity_Click(object sender, System.EventArgs e)
			{
			ViewIncome(client_annuity, LabelClientAnnuity.Text, AgeStart, AgeStop);
			}
		private void PushClientOther_Click(object sender, System.EventArgs e)
			{
			ViewIncome(client_other, LabelClientOther.Text, AgeStart, AgeStop);
			}
/// <summary>
/// Spouse average amount checkbox
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void CheckSpouseSecurity_CheckedChanged(object sender, System.EventArgs e)
			{
			ResolveHasSpouseSecurity();
			NoValue();
			}
		private void CheckSpouseBenefit_CheckedChanged(object sender, System.EventArgs e)
			{
			ResolveHasSpouseBenefit();
			NoValue();
			}
		private void CheckSpouseSalary_CheckedChanged(object sender, System.EventArgs e)
			{
			ResolveHasSpouseSalary();
			NoValue();
			}
		private void CheckSpouseAnnuity_CheckedChanged(object sender, System.EventArgs e)
			{
			ResolveHasSpouseAnnuity();
			NoValue();
			}
		private void CheckSpouseOther_CheckedChanged(object sender, System.EventArgs e)
			{
			ResolveHasSpouseOther();
			NoValue();
			}
/// <summary>
/// Spouse average amount push
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void PushSpouseSecurity_Click(object sender, System.EventArgs e)
			{
			// Spouse views start at the spouse's entered age and stop at a fixed 100. A spouse age
			// of 62 gives 62 through 100; a blank or unparsable age goes through TextForm.GetInt32
			// unchecked.
			int a_start = TextForm.GetInt32(TextSpouseAge.Text);
			int a_stop = 100;
			ViewIncome(spouse_security, LabelSpouseSecurity.Text, a_start, a_stop);
			}
		private void PushSpouseBenefit_Click(object sender, System.EventArgs e)
			{
			int a_start = TextForm.GetInt32(TextSpouseAge.Text);
			int a_stop = 100;
			ViewIncome(spouse_benefit, LabelSpouseBenefit.Text, a_start, a_stop);
			}
		private void PushSpouseSalary_Click(object sender, System.EventArgs e)
			{
			int a_start = TextForm.GetInt32(TextSpouseAge.Text);
			int a_stop = 100;
			ViewIncome(spouse_salary, LabelSpouseSalary.Text, a_start, a_stop);
			}
		private void PushSpouseAnnuity_Click(object sender, System.EventArgs e)
			{
			int a_start = TextForm.GetInt32(TextSpouseAge.Text);
			int a_stop = 100;
			ViewIncome(spouse_annuity, LabelSpouseAnnuity.Text, a_start, a_stop);
			}
		private void PushSpouseOther_Click(object sender, System.EventArgs e)
			{
			int a_start = TextForm.GetInt32(TextSpouseAge.Text);
			int a_stop = 100;
			ViewIncome(spouse_other, LabelSpouseOther.Text, a_start, a_stop);
			}
/// <summary>
/// SelectedIndexChanged
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void DropTaxStatus_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			// A tax status change only invalidates, with no extra resolve step.
			NoValue();
			}

/// <summary>
/// Optional deduction section
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void CheckTaxDeduct_CheckedChanged(object sender, System.EventArgs e)
			{
			// ResolveCanDeduct updates the deduction controls for the new check state before
			// NoValue.
			ResolveCanDeduct();
			NoValue();
			}
/// <summary>
/// Deduction text processing
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void TextTaxDeduct_Enter(object sender, EventArgs e)
			{
			// The displayed text is saved in Tag before the box switches to the plain decimal for
			// editing. TextTaxDeduct_Leave compares against that saved text.
			TextTaxDeduct.Tag = TextTaxDeduct.Text;
			TextTaxDeduct.Text = TextForm.GetDecimal(TextTaxDeduct.Text).ToString();
			}
		private void TextTaxDeduct_Leave(object sender, EventArgs e)
			{
			// The edited value is formatted back as dollars, with 0 as the second argument to
			// SetDollar.
			TextTaxDeduct.Text = TextForm.SetDollar(
				TextForm.GetDecimal(TextTaxDeduct.Text), 0);
			// NoValue runs only when the reformatted text differs from the text held at entry.
			// Entering and leaving without a change keeps the current results.
			if (TextTaxDeduct.Text != (string)TextTaxDeduct.Tag)
				{
				NoValue();
				}
			}
		}
	}
