/*
 * Builds part of the RothForm layout in code. It places, sizes, names, tab-orders and wires the
 * controls for filing status and deductions, two matching five-row income groups for client and
 * spouse, a Family page with spouse details and a dependents grid, and a Client page with contact
 * and birth data. Each block sets one control's geometry and TabIndex and then attaches its
 * handlers, all of them methods of this same partial class, so edits made in these controls flow
 * back into RothForm code. Child controls are added to their container before the child's own
 * Location is set, which works because WinForms measures Location relative to whatever parent the
 * control has when it is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Library;

namespace RothForm
{
/*
	Form
*/

public partial class RothForm : Library.BaseForm 
{
	/// <summary>
	/// Initial Text and Value are assigned before their handlers attach, so they trigger none.
	/// </summary>
	private void InitializeIncome()
	{
		// TextTaxDeduct gets only focus events from this method's wiring, Enter and Leave as a
		// pair, so its handlers run when focus arrives and when it departs rather than on each
		// keystroke; its geometry is not set in this method.
		TextTaxDeduct.Leave += new System.EventHandler(TextTaxDeduct_Leave);
		TextTaxDeduct.Enter += new System.EventHandler(TextTaxDeduct_Enter);
		// 
		// Label TaxDeduct
		// 
		LabelTaxDeduct.Location = new System.Drawing.Point(4, 4);
		LabelTaxDeduct.Name = "LabelTaxDeduct";
		LabelTaxDeduct.Size = new System.Drawing.Size(140, 16);
		LabelTaxDeduct.TabIndex = 0;
		// Label captions carry no ampersand, so none of these labels defines a keyboard mnemonic
		// that would jump focus to the next control.
		LabelTaxDeduct.Text = "Itemized Deductions";
		// 
		// Check TaxDeduct
		// 
		CheckTaxDeduct.Location = new System.Drawing.Point(8, 56);
		CheckTaxDeduct.Name = "CheckTaxDeduct";
		CheckTaxDeduct.Size = new System.Drawing.Size(16, 16);
		// CheckTaxDeduct has no Text set, so it draws only its 16×16 box; the caption the user
		// reads comes from whatever label sits beside it.
		CheckTaxDeduct.TabIndex = 2;
		// CheckedChanged fires on both checking and unchecking, so the handler sees every toggle
		// and must read Checked to know which way it went.
		CheckTaxDeduct.CheckedChanged += new System.EventHandler(CheckTaxDeduct_CheckedChanged);
		// 
		// Drop TaxStatus
		// 
		DropTaxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		// DropDownList style blocks free typing: the user can only pick an item already in the
		// list, so no unparsed text can reach the handler.
		DropTaxStatus.Location = new System.Drawing.Point(192, 24);
		DropTaxStatus.Name = "DropTaxStatus";
		DropTaxStatus.Size = new System.Drawing.Size(140, 21);
		DropTaxStatus.TabIndex = 1;
		// SelectedIndexChanged is raised whenever the index changes, including when code sets
		// SelectedIndex or changes the list, so code that fills or resets this list later will run
		// DropTaxStatus_SelectedIndexChanged too.
		DropTaxStatus.SelectedIndexChanged += new System.EventHandler(DropTaxStatus_SelectedIndexChanged);
		// 
		// Label TaxStatus
		// 
		LabelTaxStatus.Location = new System.Drawing.Point(28, 28);
		LabelTaxStatus.Name = "LabelTaxStatus";
		LabelTaxStatus.Size = new System.Drawing.Size(140, 16);
		LabelTaxStatus.TabIndex = 0;
		LabelTaxStatus.Text = "Filing Status";
		// 
		// Group SpouseIncome
		// 
		GroupSpouseIncome.Controls.Add(PanelSpouseOther);
		// Each income row is a pair of controls: a 16×16 checkbox at x=8 and a panel at x=24 that
		// holds the row's label and View button. Rows are added Other first and Security last, but
		// the Tab key follows the TabIndex values (Security check 0 up to Other panel 9), not this
		// add order.
		GroupSpouseIncome.Controls.Add(CheckSpouseOther);
		GroupSpouseIncome.Controls.Add(PanelSpouseAnnuity);
		GroupSpouseIncome.Controls.Add(CheckSpouseAnnuity);
		GroupSpouseIncome.Controls.Add(PanelSpouseSalary);
		GroupSpouseIncome.Controls.Add(CheckSpouseSalary);
		GroupSpouseIncome.Controls.Add(PanelSpouseBenefit);
		GroupSpouseIncome.Controls.Add(CheckSpouseBenefit);
		GroupSpouseIncome.Controls.Add(PanelSpouseSecurity);
		GroupSpouseIncome.Controls.Add(CheckSpouseSecurity);
		// The group spans x 272 to 520; the client group spans 12 to 260, leaving a 12-pixel gap
		// between the two columns.
		GroupSpouseIncome.Location = new System.Drawing.Point(272, 8);
		GroupSpouseIncome.Name = "GroupSpouseIncome";
		// Height 164 fits the lowest row: the Other panel starts at y=132 and is 24 high, ending
		// at 156, which leaves 8 pixels of margin.
		GroupSpouseIncome.Size = new System.Drawing.Size(248, 164);
		GroupSpouseIncome.TabIndex = 1;
		// With TabStop false the group frame never takes focus itself; Tab goes straight to the
		// checkboxes and panels inside it.
		GroupSpouseIncome.TabStop = false;
		GroupSpouseIncome.Text = "Spouse Income";
		// 
		// Panel SpouseOther
		// 
		PanelSpouseOther.Controls.Add(PushSpouseOther);
		PanelSpouseOther.Controls.Add(LabelSpouseOther);
		// Rows are 28 pixels apart, with panel tops at 20, 48, 76, 104 and 132; each row's
		// checkbox sits 4 pixels lower (24, 52, 80, 108, 136) so the 16-pixel box lines up with
		// the 16-pixel label placed at y=4 inside its 24-pixel panel.
		PanelSpouseOther.Location = new System.Drawing.Point(24, 132);
		PanelSpouseOther.Name = "PanelSpouseOther";
		PanelSpouseOther.Size = new System.Drawing.Size(216, 24);
		// Checkboxes take even TabIndex values and panels odd ones, so Tab visits a row's checkbox
		// and then its panel; inside the panel the label cannot take focus, so focus lands on the
		// View button.
		PanelSpouseOther.TabIndex = 9;
		// 
		// Push SpouseOther
		// 
		PushSpouseOther.Location = new System.Drawing.Point(148, 0);
		PushSpouseOther.Name = "PushSpouseOther";
		PushSpouseOther.Size = new System.Drawing.Size(64, 24);
		PushSpouseOther.TabIndex = 1;
		PushSpouseOther.Text = "View";
		// Each of the ten View buttons has its own Click handler, one per person and income type,
		// so no row index is passed around; which handler is attached alone decides which row was
		// pressed.
		PushSpouseOther.Click += new System.EventHandler(PushSpouseOther_Click);
		// 
		// Label SpouseOther
		// 
		LabelSpouseOther.Location = new System.Drawing.Point(4, 4);
		LabelSpouseOther.Name = "LabelSpouseOther";
		LabelSpouseOther.Size = new System.Drawing.Size(140, 16);
		LabelSpouseOther.TabIndex = 0;
		LabelSpouseOther.Text = "Other";
		// 
		// Check SpouseOther
		// 
		CheckSpouseOther.Location = new System.Drawing.Point(8, 136);
		CheckSpouseOther.Name = "CheckSpouseOther";
		CheckSpouseOther.Size = new System.Drawing.Size(16, 16);
		CheckSpouseOther.TabIndex = 8;
		// As with every income checkbox, a separate CheckedChanged handler is attached, so
		// toggling Other for the spouse never runs the client's Other handler.
		CheckSpouseOther.CheckedChanged += new System.EventHandler(CheckSpouseOther_CheckedChanged);
		// 
		// Panel SpouseAnnuity
		// 
		PanelSpouseAnnuity.Controls.Add(PushSpouseAnnuity);
		PanelSpouseAnnuity.Controls.Add(LabelSpouseAnnuity);
		PanelSpouseAnnuity.Location = new System.Drawing.Point(24, 104);
		PanelSpouseAnnuity.Name = "PanelSpouseAnnuity";
		PanelSpouseAnnuity.Size = new System.Drawing.Size(216, 24);
		PanelSpouseAnnuity.TabIndex = 7;
		// 
		// Push SpouseAnnuity
		// 
		PushSpouseAnnuity.Location = new System.Drawing.Point(148, 0);
		PushSpouseAnnuity.Name = "PushSpouseAnnuity";
		PushSpouseAnnuity.Size = new System.Drawing.Size(64, 24);
		PushSpouseAnnuity.TabIndex = 1;
		PushSpouseAnnuity.Text = "View";
		// The spouse Annuity row repeats the same panel pattern one row up: panel at y=104,
		// checkbox at y=108, tab positions 6 and 7.
		PushSpouseAnnuity.Click += new System.EventHandler(PushSpouseAnnuity_Click);
		// 
		// Label SpouseAnnuity
		// 
		LabelSpouseAnnuity.Location = new System.Drawing.Point(4, 4);
		LabelSpouseAnnuity.Name = "LabelSpouseAnnuity";
		LabelSpouseAnnuity.Size = new System.Drawing.Size(140, 16);
		LabelSpouseAnnuity.TabIndex = 0;
		LabelSpouseAnnuity.Text = "Annuity";
		// 
		// Check SpouseAnnuity
		// 
		CheckSpouseAnnuity.Location = new System.Drawing.Point(8, 108);
		CheckSpouseAnnuity.Name = "CheckSpouseAnnuity";
		CheckSpouseAnnuity.Size = new System.Drawing.Size(16, 16);
		CheckSpouseAnnuity.TabIndex = 6;
		CheckSpouseAnnuity.CheckedChanged += new System.EventHandler(CheckSpouseAnnuity_CheckedChanged);
		// 
		// Panel SpouseSalary
		// 
		PanelSpouseSalary.Controls.Add(PushSpouseSalary);
		PanelSpouseSalary.Controls.Add(LabelSpouseSalary);
		PanelSpouseSalary.Location = new System.Drawing.Point(24, 76);
		PanelSpouseSalary.Name = "PanelSpouseSalary";
		PanelSpouseSalary.Size = new System.Drawing.Size(216, 24);
		PanelSpouseSalary.TabIndex = 5;
		// 
		// Push SpouseSalary
		// 
		PushSpouseSalary.Location = new System.Drawing.Point(148, 0);
		PushSpouseSalary.Name = "PushSpouseSalary";
		PushSpouseSalary.Size = new System.Drawing.Size(64, 24);
		PushSpouseSalary.TabIndex = 1;
		PushSpouseSalary.Text = "View";
		// PushSpouseSalary keeps TabIndex 1 inside its panel, after the label's 0; these indexes
		// only order controls within the same panel, so they do not clash with the group's own
		// values.
		PushSpouseSalary.Click += new System.EventHandler(PushSpouseSalary_Click);
		// 
		// Label SpouseSalary
		// 
		LabelSpouseSalary.Location = new System.Drawing.Point(4, 4);
		LabelSpouseSalary.Name = "LabelSpouseSalary";
		LabelSpouseSalary.Size = new System.Drawing.Size(140, 16);
		LabelSpouseSalary.TabIndex = 0;
		LabelSpouseSalary.Text = "Wages";
		// 
		// Check SpouseSalary
		// 
		CheckSpouseSalary.Location = new System.Drawing.Point(8, 80);
		CheckSpouseSalary.Name = "CheckSpouseSalary";
		CheckSpouseSalary.Size = new System.Drawing.Size(16, 16);
		CheckSpouseSalary.TabIndex = 4;
		// The label for this checkbox reads "Wages" while the control names use Salary; both refer
		// to the same row at y=76 to 100.
		CheckSpouseSalary.CheckedChanged += new System.EventHandler(CheckSpouseSalary_CheckedChanged);
		// 
		// Panel SpouseBenefit
		// 
		PanelSpouseBenefit.Controls.Add(PushSpouseBenefit);
		PanelSpouseBenefit.Controls.Add(LabelSpouseBenefit);
		PanelSpouseBenefit.Location = new System.Drawing.Point(24, 48);
		PanelSpouseBenefit.Name = "PanelSpouseBenefit";
		PanelSpouseBenefit.Size = new System.Drawing.Size(216, 24);
		PanelSpouseBenefit.TabIndex = 3;
		// 
		// Push SpouseBenefit
		// 
		PushSpouseBenefit.Location = new System.Drawing.Point(148, 0);
		PushSpouseBenefit.Name = "PushSpouseBenefit";
		PushSpouseBenefit.Size = new System.Drawing.Size(64, 24);
		PushSpouseBenefit.TabIndex = 1;
		PushSpouseBenefit.Text = "View";
		PushSpouseBenefit.Click += new System.EventHandler(PushSpouseBenefit_Click);
		// 
		// Label SpouseBenefit
		// 
		LabelSpouseBenefit.Location = new System.Drawing.Point(4, 4);
		LabelSpouseBenefit.Name = "LabelSpouseBenefit";
		LabelSpouseBenefit.Size = new System.Drawing.Size(140, 16);
		LabelSpouseBenefit.TabIndex = 0;
		// "Defined Benefit Plans" is the longest row caption and must still fit the fixed
		// 140-pixel label width shared by every row.
		LabelSpouseBenefit.Text = "Defined Benefit Plans";
		// 
		// Check SpouseBenefit
		// 
		CheckSpouseBenefit.Location = new System.Drawing.Point(8, 52);
		CheckSpouseBenefit.Name = "CheckSpouseBenefit";
		CheckSpouseBenefit.Size = new System.Drawing.Size(16, 16);
		CheckSpouseBenefit.TabIndex = 2;
		CheckSpouseBenefit.CheckedChanged += new System.EventHandler(CheckSpouseBenefit_CheckedChanged);
		// 
		// Panel SpouseSecurity
		// 
		PanelSpouseSecurity.Controls.Add(PushSpouseSecurity);
		PanelSpouseSecurity.Controls.Add(LabelSpouseSecurity);
		PanelSpouseSecurity.Location = new System.Drawing.Point(24, 20);
		PanelSpouseSecurity.Name = "PanelSpouseSecurity";
		PanelSpouseSecurity.Size = new System.Drawing.Size(216, 24);
		// Security is the top row: its panel has TabIndex 1 and its checkbox 0, so Tab enters the
		// spouse group at CheckSpouseSecurity.
		PanelSpouseSecurity.TabIndex = 1;
		// 
		// Push SpouseSecurity
		// 
		PushSpouseSecurity.Location = new System.Drawing.Point(148, 0);
		PushSpouseSecurity.Name = "PushSpouseSecurity";
		PushSpouseSecurity.Size = new System.Drawing.Size(64, 24);
		PushSpouseSecurity.TabIndex = 1;
		PushSpouseSecurity.Text = "View";
		PushSpouseSecurity.Click += new System.EventHandler(PushSpouseSecurity_Click);
		// 
		// Label SpouseSecurity
		// 
		LabelSpouseSecurity.Location = new System.Drawing.Point(4, 4);
		LabelSpouseSecurity.Name = "LabelSpouseSecurity";
		LabelSpouseSecurity.Size = new System.Drawing.Size(140, 16);
		LabelSpouseSecurity.TabIndex = 0;
		LabelSpouseSecurity.Text = "Social Security";
		// 
		// Check SpouseSecurity
		// 
		CheckSpouseSecurity.Location = new System.Drawing.Point(8, 24);
		CheckSpouseSecurity.Name = "CheckSpouseSecurity";
		CheckSpouseSecurity.Size = new System.Drawing.Size(16, 16);
		CheckSpouseSecurity.TabIndex = 0;
		// CheckSpouseSecurity is the last control configured in the spouse group; the client group
		// below repeats every row with identical inner coordinates.
		CheckSpouseSecurity.CheckedChanged += new System.EventHandler(CheckSpouseSecurity_CheckedChanged);
		// 
		// Group ClientIncome
		// 
		GroupClientIncome.Controls.Add(PanelClientOther);
		// The client group is a copy of the spouse group's inner layout: each row panel, label,
		// button and checkbox uses the same coordinates and TabIndex, so a layout change in one
		// group has to be made in the other to keep the two columns aligned.
		GroupClientIncome.Controls.Add(CheckClientOther);
		GroupClientIncome.Controls.Add(PanelClientAnnuity);
		GroupClientIncome.Controls.Add(CheckClientAnnuity);
		GroupClientIncome.Controls.Add(PanelClientSalary);
		GroupClientIncome.Controls.Add(CheckClientSalary);
		GroupClientIncome.Controls.Add(PanelClientBenefit);
		GroupClientIncome.Controls.Add(CheckClientBenefit);
		GroupClientIncome.Controls.Add(PanelClientSecurity);
		GroupClientIncome.Controls.Add(CheckClientSecurity);
		// Only the group Location differs from the spouse group: x=12 here against 272 there, with
		// equal 248×164 sizes.
		GroupClientIncome.Location = new System.Drawing.Point(12, 8);
		GroupClientIncome.Name = "GroupClientIncome";
		GroupClientIncome.Size = new System.Drawing.Size(248, 164);
		// TabIndex 0 puts the client group before the spouse group (1), matching their
		// left-to-right placement.
		GroupClientIncome.TabIndex = 0;
		GroupClientIncome.TabStop = false;
		GroupClientIncome.Text = "Client Income";
		// 
		// Panel ClientOther
		// 
		PanelClientOther.Controls.Add(PushClientOther);
		PanelClientOther.Controls.Add(LabelClientOther);
		PanelClientOther.Location = new System.Drawing.Point(24, 132);
		PanelClientOther.Name = "PanelClientOther";
		PanelClientOther.Size = new System.Drawing.Size(216, 24);
		PanelClientOther.TabIndex = 9;
		// 
		// Push ClientOther
		// 
		PushClientOther.Location = new System.Drawing.Point(148, 0);
		PushClientOther.Name = "PushClientOther";
		PushClientOther.Size = new System.Drawing.Size(64, 24);
		PushClientOther.TabIndex = 1;
		PushClientOther.Text = "View";
		// PushClientOther_Click is the client counterpart of PushSpouseOther_Click; the two rows
		// share a caption and position but run different handlers.
		PushClientOther.Click += new System.EventHandler(PushClientOther_Click);
		// 
		// Label ClientOther
		// 
		LabelClientOther.Location = new System.Drawing.Point(4, 4);
		LabelClientOther.Name = "LabelClientOther";
		LabelClientOther.Size = new System.Drawing.Size(140, 16);
		LabelClientOther.TabIndex = 0;
		LabelClientOther.Text = "Other";
		// 
		// Check ClientOther
		// 
		CheckClientOther.Location = new System.Drawing.Point(8, 136);
		CheckClientOther.Name = "CheckClientOther";
		CheckClientOther.Size = new System.Drawing.Size(16, 16);
		CheckClientOther.TabIndex = 8;
		// The client Other checkbox sits at y=136, 4 pixels below its panel at 132, the same
		// offset used in every row of both groups.
		CheckClientOther.CheckedChanged += new System.EventHandler(CheckClientOther_CheckedChanged);
		// 
		// Panel ClientAnnuity
		// 
		PanelClientAnnuity.Controls.Add(PushClientAnnuity);
		PanelClientAnnuity.Controls.Add(LabelClientAnnuity);
		PanelClientAnnuity.Location = new System.Drawing.Point(24, 104);
		PanelClientAnnuity.Name = "PanelClientAnnuity";
		PanelClientAnnuity.Size = new System.Drawing.Size(216, 24);
		PanelClientAnnuity.TabIndex = 7;
		// 
		// Push ClientAnnuity
		// 
		PushClientAnnuity.Location = new System.Drawing.Point(148, 0);
		PushClientAnnuity.Name = "PushClientAnnuity";
		PushClientAnnuity.Size = new System.Drawing.Size(64, 24);
		PushClientAnnuity.TabIndex = 1;
		PushClientAnnuity.Text = "View";
		PushClientAnnuity.Click += new System.EventHandler(PushClientAnnuity_Click);
		// 
		// Label ClientAnnuity
		// 
		LabelClientAnnuity.Location = new System.Drawing.Point(4, 4);
		LabelClientAnnuity.Name = "LabelClientAnnuity";
		LabelClientAnnuity.Size = new System.Drawing.Size(140, 16);
		LabelClientAnnuity.TabIndex = 0;
		LabelClientAnnuity.Text = "Annuity";
		// 
		// Check ClientAnnuity
		// 
		CheckClientAnnuity.Location = new System.Drawing.Point(8, 108);
		CheckClientAnnuity.Name = "CheckClientAnnuity";
		CheckClientAnnuity.Size = new System.Drawing.Size(16, 16);
		CheckClientAnnuity.TabIndex = 6;
		// Annuity row: checkbox TabIndex 6, panel 7, matching the spouse Annuity row.
		CheckClientAnnuity.CheckedChanged += new System.EventHandler(CheckClientAnnuity_CheckedChanged);
		// 
		// Panel ClientSalary
		// 
		PanelClientSalary.Controls.Add(PushClientSalary);
		PanelClientSalary.Controls.Add(LabelClientSalary);
		PanelClientSalary.Location = new System.Drawing.Point(24, 76);
		PanelClientSalary.Name = "PanelClientSalary";
		PanelClientSalary.Size = new System.Drawing.Size(216, 24);
		PanelClientSalary.TabIndex = 5;
		// 
		// Push ClientSalary
		// 
		PushClientSalary.Location = new System.Drawing.Point(148, 0);
		PushClientSalary.Name = "PushClientSalary";
		PushClientSalary.Size = new System.Drawing.Size(64, 24);
		PushClientSalary.TabIndex = 1;
		PushClientSalary.Text = "View";
		PushClientSalary.Click += new System.EventHandler(PushClientSalary_Click);
		// 
		// Label ClientSalary
		// 
		LabelClientSalary.Location = new System.Drawing.Point(4, 4);
		LabelClientSalary.Name = "LabelClientSalary";
		LabelClientSalary.Size = new System.Drawing.Size(140, 16);
		LabelClientSalary.TabIndex = 0;
		LabelClientSalary.Text = "Wages";
		// 
		// Check ClientSalary
		// 
		CheckClientSalary.Location = new System.Drawing.Point(8, 80);
		CheckClientSalary.Name = "CheckClientSalary";
		CheckClientSalary.Size = new System.Drawing.Size(16, 16);
		CheckClientSalary.TabIndex = 4;
		// Salary row: checkbox TabIndex 4, panel 5; the 28-pixel row spacing continues from 48 to
		// 76.
		CheckClientSalary.CheckedChanged += new System.EventHandler(CheckClientSalary_CheckedChanged);
		// 
		// Panel ClientBenefit
		// 
		PanelClientBenefit.Controls.Add(PushClientBenefit);
		PanelClientBenefit.Controls.Add(LabelClientBenefit);
		PanelClientBenefit.Location = new System.Drawing.Point(24, 48);
		PanelClientBenefit.Name = "PanelClientBenefit";
		PanelClientBenefit.Size = new System.Drawing.Size(216, 24);
		PanelClientBenefit.TabIndex = 3;
		// 
		// Push ClientBenefit
		// 
		PushClientBenefit.Location = new System.Drawing.Point(148, 0);
		PushClientBenefit.Name = "PushClientBenefit";
		PushClientBenefit.Size = new System.Drawing.Size(64, 24);
		PushClientBenefit.TabIndex = 1;
		PushClientBenefit.Text = "View";
		PushClientBenefit.Click += new System.EventHandler(PushClientBenefit_Click);
		// 
		// Label ClientBenefit
		// 
		LabelClientBenefit.Location = new System.Drawing.Point(4, 4);
		LabelClientBenefit.Name = "LabelClientBenefit";
		LabelClientBenefit.Size = new System.Drawing.Size(140, 16);
		LabelClientBenefit.TabIndex = 0;
		LabelClientBenefit.Text = "Defined Benefit Plans";
		// 
		// Check ClientBenefit
		// 
		CheckClientBenefit.Location = new System.Drawing.Point(8, 52);
		CheckClientBenefit.Name = "CheckClientBenefit";
		CheckClientBenefit.Size = new System.Drawing.Size(16, 16);
		CheckClientBenefit.TabIndex = 2;
		// Benefit row: checkbox TabIndex 2, panel 3, at panel y=48 and checkbox y=52.
		CheckClientBenefit.CheckedChanged += new System.EventHandler(CheckClientBenefit_CheckedChanged);
		// 
		// Panel ClientSecurity
		// 
		PanelClientSecurity.Controls.Add(PushClientSecurity);
		PanelClientSecurity.Controls.Add(LabelClientSecurity);
		PanelClientSecurity.Location = new System.Drawing.Point(24, 20);
		PanelClientSecurity.Name = "PanelClientSecurity";
		PanelClientSecurity.Size = new System.Drawing.Size(216, 24);
		PanelClientSecurity.TabIndex = 1;
		// 
		// Push ClientSecurity
		// 
		PushClientSecurity.Location = new System.Drawing.Point(148, 0);
		PushClientSecurity.Name = "PushClientSecurity";
		PushClientSecurity.Size = new System.Drawing.Size(64, 24);
		PushClientSecurity.TabIndex = 1;
		PushClientSecurity.Text = "View";
		PushClientSecurity.Click += new System.EventHandler(PushClientSecurity_Click);
		// 
		// Label ClientSecurity
		// 
		LabelClientSecurity.Location = new System.Drawing.Point(4, 4);
		LabelClientSecurity.Name = "LabelClientSecurity";
		LabelClientSecurity.Size = new System.Drawing.Size(140, 16);
		LabelClientSecurity.TabIndex = 0;
		LabelClientSecurity.Text = "Social Security";
		// 
		// Check ClientSecurity
		// 
		CheckClientSecurity.Location = new System.Drawing.Point(8, 24);
		CheckClientSecurity.Name = "CheckClientSecurity";
		CheckClientSecurity.Size = new System.Drawing.Size(16, 16);
		CheckClientSecurity.TabIndex = 0;
		// CheckClientSecurity, TabIndex 0, is the first control Tab reaches inside the client
		// group.
		CheckClientSecurity.CheckedChanged += new System.EventHandler(CheckClientSecurity_CheckedChanged);
		// 
		// Page Family
		// 
		PageFamily.Controls.Add(PanelHasSpouse);
		// CheckHasSpouse is added to the page itself, not to PanelHasSpouse, so any change applied
		// to the panel as a whole, such as Enabled or Visible, leaves this checkbox untouched.
		PageFamily.Controls.Add(CheckHasSpouse);
		PageFamily.Controls.Add(GroupDepend);
		PageFamily.Location = new System.Drawing.Point(4, 22);
		PageFamily.Name = "PageFamily";
		// The page is 716×633 at (4,22), the same size and position as PageClient.
		PageFamily.Size = new System.Drawing.Size(716, 633);
		PageFamily.TabIndex = 7;
		PageFamily.Text = "Family";
		// 
		// Panel HasSpouse
		// 
		PanelHasSpouse.Controls.Add(PushSpouseEstimate);
		// PanelHasSpouse groups every spouse detail field (name, birthdate, age, death age, sex,
		// Estimate button) under one parent, so these fields can be treated as a unit.
		PanelHasSpouse.Controls.Add(TextSpouseDeath);
		PanelHasSpouse.Controls.Add(LabelSpouseDeath);
		PanelHasSpouse.Controls.Add(RadioSpouseSexFemale);
		PanelHasSpouse.Controls.Add(RadioSpouseSexMale);
		PanelHasSpouse.Controls.Add(LabelSpouseSex);
		PanelHasSpouse.Controls.Add(TextSpouseAge);
		PanelHasSpouse.Controls.Add(LabelSpouseAge);
		PanelHasSpouse.Controls.Add(CheckSpouseDOB);
		PanelHasSpouse.Controls.Add(DateSpouseDOB);
		PanelHasSpouse.Controls.Add(LabelSpouseDOB);
		PanelHasSpouse.Controls.Add(TextSpouseNameLast);
		PanelHasSpouse.Controls.Add(TextSpouseNameMiddle);
		PanelHasSpouse.Controls.Add(TextSpouseNameFirst);
		PanelHasSpouse.Controls.Add(LabelSpouseName);
		PanelHasSpouse.Controls.Add(LabelSpouseNameLast);
		PanelHasSpouse.Controls.Add(LabelSpouseNameMiddle);
		PanelHasSpouse.Controls.Add(LabelSpouseNameFirst);
		PanelHasSpouse.Location = new System.Drawing.Point(24, 28);
		PanelHasSpouse.Name = "PanelHasSpouse";
		// The panel spans x 24 to 496 and y 28 to 136, ending just above GroupDepend at y=144.
		PanelHasSpouse.Size = new System.Drawing.Size(472, 108);
		PanelHasSpouse.TabIndex = 1;
		// 
		// Push SpouseEstimate
		// 
		PushSpouseEstimate.Location = new System.Drawing.Point(400, 48);
		PushSpouseEstimate.Name = "PushSpouseEstimate";
		PushSpouseEstimate.Size = new System.Drawing.Size(64, 24);
		// The Estimate button sits at x 400 to 464 on the birthdate row, after the death-age box,
		// and is the last stop of that row in tab order (14).
		PushSpouseEstimate.TabIndex = 14;
		PushSpouseEstimate.Text = "Estimate";
		PushSpouseEstimate.Click += new System.EventHandler(PushSpouseEstimate_Click);
		// 
		// Text SpouseDeath
		// 
		TextSpouseDeath.Location = new System.Drawing.Point(360, 48);
		// MaxLength 3 caps typed entry at three characters, such as "105", but does not restrict
		// input to digits and does not limit Text assigned from code, so the handlers receive
		// whatever the user types.
		TextSpouseDeath.MaxLength = 3;
		TextSpouseDeath.Name = "TextSpouseDeath";
		TextSpouseDeath.Size = new System.Drawing.Size(32, 20);
		TextSpouseDeath.TabIndex = 13;
		TextSpouseDeath.Text = "";
		// Right alignment keeps short entries such as "85" flush against the Estimate button side
		// of the box.
		TextSpouseDeath.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		TextSpouseDeath.TextChanged += new System.EventHandler(TextSpouseDeath_TextChanged);
		// TextChanged runs on every keystroke, so typing "85" raises it twice, first with "8" and
		// then with "85"; Leave runs once when focus moves away and is the handler that sees the
		// finished entry.
		TextSpouseDeath.Leave += new System.EventHandler(TextSpouseDeath_Leave);
		// 
		// Label SpouseDeath
		// 
		LabelSpouseDeath.Location = new System.Drawing.Point(236, 52);
		LabelSpouseDeath.Name = "LabelSpouseDeath";
		LabelSpouseDeath.Size = new System.Drawing.Size(124, 16);
		LabelSpouseDeath.TabIndex = 12;
		LabelSpouseDeath.Text = "Assumed Age at Death";
		// 
		// Radio SpouseSexFemale
		// 
		RadioSpouseSexFemale.Location = new System.Drawing.Point(68, 88);
		RadioSpouseSexFemale.Name = "RadioSpouseSexFemale";
		RadioSpouseSexFemale.Size = new System.Drawing.Size(60, 16);
		RadioSpouseSexFemale.TabIndex = 17;
		RadioSpouseSexFemale.Text = "Female";
		// Both sex radio buttons share the PanelHasSpouse parent, so WinForms makes them mutually
		// exclusive: clicking Female while Male is checked raises CheckedChanged on both buttons,
		// one turning false and one turning true, and each handler must read Checked to tell
		// which.
		RadioSpouseSexFemale.CheckedChanged += new System.EventHandler(RadioSpouseSexFemale_CheckedChanged);
		// 
		// Radio SpouseSexMale
		// 
		RadioSpouseSexMale.Location = new System.Drawing.Point(68, 72);
		RadioSpouseSexMale.Name = "RadioSpouseSexMale";
		RadioSpouseSexMale.Size = new System.Drawing.Size(60, 16);
		RadioSpouseSexMale.TabIndex = 16;
		RadioSpouseSexMale.Text = "Male";
		// Male sits at y=72 and Female at y=88, stacked 16 pixels apart; Male has the lower
		// TabIndex (16 versus 17).
		RadioSpouseSexMale.CheckedChanged += new System.EventHandler(RadioSpouseSexMale_CheckedChanged);
		// 
		// Label SpouseSex
		// 
		LabelSpouseSex.Location = new System.Drawing.Point(4, 80);
		LabelSpouseSex.Name = "LabelSpouseSex";
		LabelSpouseSex.Size = new System.Drawing.Size(52, 16);
		LabelSpouseSex.TabIndex = 15;
		// The Sex label at y=80 with height 16 is centred on the two radio rows, which together
		// span y 72 to 104.
		LabelSpouseSex.Text = "Sex";
		// 
		// Text SpouseAge
		// 
		TextSpouseAge.Location = new System.Drawing.Point(208, 48);
		// MaxLength 2 allows at most two typed characters, so the age box accepts at most "99"
		// while the death-age box accepts three characters.
		TextSpouseAge.MaxLength = 2;
		TextSpouseAge.Name = "TextSpouseAge";
		TextSpouseAge.Size = new System.Drawing.Size(24, 20);
		TextSpouseAge.TabIndex = 11;
		TextSpouseAge.Text = "";
		TextSpouseAge.TextChanged += new System.EventHandler(TextSpouseAge_TextChanged);
		// Age has the same TextChanged plus Leave pairing as the death-age box, so a partial value
		// like "6" reaches TextChanged before the finished "65" reaches Leave.
		TextSpouseAge.Leave += new System.EventHandler(TextSpouseAge_Leave);
		// 
		// Label SpouseAge
		// 
		LabelSpouseAge.Location = new System.Drawing.Point(176, 52);
		LabelSpouseAge.Name = "LabelSpouseAge";
		LabelSpouseAge.Size = new System.Drawing.Size(28, 16);
		LabelSpouseAge.TabIndex = 10;
		LabelSpouseAge.Text = "Age";
		// 
		// Check SpouseDOB
		// 
		CheckSpouseDOB.Location = new System.Drawing.Point(60, 52);
		CheckSpouseDOB.Name = "CheckSpouseDOB";
		CheckSpouseDOB.Size = new System.Drawing.Size(16, 16);
		// The birthdate row runs left to right without overlap: label 4 to 56, checkbox 60 to 76,
		// date 80 to 168, age label 176 to 204, age box 208 to 232, death label 236 to 360, death
		// box 360 to 392, Estimate 400 to 464, all inside the 472-wide panel.
		CheckSpouseDOB.TabIndex = 8;
		CheckSpouseDOB.CheckedChanged += new System.EventHandler(CheckSpouseDOB_CheckedChanged);
		// 
		// Date SpouseDOB
		// 
		DateSpouseDOB.AllowNull = false;
		// CustomFormat "MM/dd/yyyy" shows two-digit month, two-digit day and four-digit year.
		DateSpouseDOB.CustomFormat = "MM/dd/yyyy";
		DateSpouseDOB.Location = new System.Drawing.Point(80, 48);
		DateSpouseDOB.MaxDate = new System.DateTime(2007, 5, 4, 0, 0, 0, 0);
		// MinDate and MaxDate are both set before Value is assigned, so the initial Value is
		// placed within the final range; if this order changes, keep the Value inside both bounds.
		DateSpouseDOB.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
		DateSpouseDOB.Name = "DateSpouseDOB";
		// AllowNull and NullValue are both set false here; the meaning of these two properties
		// belongs to the date control's own type.
		DateSpouseDOB.NullValue = false;
		DateSpouseDOB.Size = new System.Drawing.Size(88, 21);
		DateSpouseDOB.TabIndex = 9;
		// With TabStop false, Tab from CheckSpouseDOB (8) skips this date box (9) and
		// LabelSpouseAge (10, a label takes no focus) and lands on TextSpouseAge (11); the date is
		// reached by mouse or by code.
		DateSpouseDOB.TabStop = false;
		DateSpouseDOB.Value = new System.DateTime(2004, 1, 1, 0, 0, 0, 0);
		DateSpouseDOB.Leave += new System.EventHandler(DateSpouseDOB_Leave);
		// Both Leave and ValueChanged are wired, so a date change can run
		// DateSpouseDOB_ValueChanged immediately and DateSpouseDOB_Leave again once focus moves
		// away.
		DateSpouseDOB.ValueChanged += new System.EventHandler(DateSpouseDOB_ValueChanged);
		// 
		// Label SpouseDOB
		// 
		LabelSpouseDOB.Location = new System.Drawing.Point(4, 52);
		LabelSpouseDOB.Name = "LabelSpouseDOB";
		LabelSpouseDOB.Size = new System.Drawing.Size(52, 16);
		LabelSpouseDOB.TabIndex = 7;
		LabelSpouseDOB.Text = "Birthdate";
		// 
		// Text SpouseNameLast
		// 
		TextSpouseNameLast.Location = new System.Drawing.Point(284, 24);
		TextSpouseNameLast.Name = "TextSpouseNameLast";
		// The three name boxes sit at x 60, 172 and 284, each 108 wide with 4-pixel gaps (60 + 108
		// + 4 = 172).
		TextSpouseNameLast.Size = new System.Drawing.Size(108, 20);
		TextSpouseNameLast.TabIndex = 6;
		TextSpouseNameLast.Text = "";
		// Each name box has only a TextChanged handler, so every keystroke in first, middle or
		// last name runs its handler.
		TextSpouseNameLast.TextChanged += new System.EventHandler(TextSpouseNameLast_TextChanged);
		// 
		// Text SpouseNameMiddle
		// 
		TextSpouseNameMiddle.Location = new System.Drawing.Point(172, 24);
		TextSpouseNameMiddle.Name = "TextSpouseNameMiddle";
		TextSpouseNameMiddle.Size = new System.Drawing.Size(108, 20);
		// Tab order through the name row is First (2), Middle (4), Last (6), with each caption
		// label given the index just before its box.
		TextSpouseNameMiddle.TabIndex = 4;
		TextSpouseNameMiddle.Text = "";
		TextSpouseNameMiddle.TextChanged += new System.EventHandler(TextSpouseNameMiddle_TextChanged);
		// 
		// Text SpouseNameFirst
		// 
		TextSpouseNameFirst.Location = new System.Drawing.Point(60, 24);
		TextSpouseNameFirst.Name = "TextSpouseNameFirst";
		TextSpouseNameFirst.Size = new System.Drawing.Size(108, 20);
		TextSpouseNameFirst.TabIndex = 2;
		TextSpouseNameFirst.Text = "";
		TextSpouseNameFirst.TextChanged += new System.EventHandler(TextSpouseNameFirst_TextChanged);
		// 
		// Label SpouseName
		// 
		LabelSpouseName.Location = new System.Drawing.Point(4, 28);
		LabelSpouseName.Name = "LabelSpouseName";
		LabelSpouseName.Size = new System.Drawing.Size(52, 16);
		LabelSpouseName.TabIndex = 0;
		LabelSpouseName.Text = "Name";
		// 
		// Label SpouseNameLast
		// 
		LabelSpouseNameLast.Location = new System.Drawing.Point(288, 8);
		// Caption labels sit at y=8 above the boxes at y=24, each shifted 4 pixels right of its
		// box (288 over 284, 176 over 172, 64 over 60).
		LabelSpouseNameLast.Name = "LabelSpouseNameLast";
		LabelSpouseNameLast.Size = new System.Drawing.Size(44, 16);
		LabelSpouseNameLast.TabIndex = 5;
		LabelSpouseNameLast.Text = "Last";
		// 
		// Label SpouseNameMiddle
		// 
		LabelSpouseNameMiddle.Location = new System.Drawing.Point(176, 8);
		LabelSpouseNameMiddle.Name = "LabelSpouseNameMiddle";
		LabelSpouseNameMiddle.Size = new System.Drawing.Size(44, 16);
		LabelSpouseNameMiddle.TabIndex = 3;
		LabelSpouseNameMiddle.Text = "Middle";
		// 
		// Label SpouseNameFirst
		// 
		LabelSpouseNameFirst.Location = new System.Drawing.Point(64, 8);
		LabelSpouseNameFirst.Name = "LabelSpouseNameFirst";
		LabelSpouseNameFirst.Size = new System.Drawing.Size(44, 16);
		LabelSpouseNameFirst.TabIndex = 1;
		LabelSpouseNameFirst.Text = "First";
		// 
		// Check HasSpouse
		// 
		CheckHasSpouse.Location = new System.Drawing.Point(12, 12);
		CheckHasSpouse.Name = "CheckHasSpouse";
		CheckHasSpouse.Size = new System.Drawing.Size(80, 16);
		CheckHasSpouse.TabIndex = 0;
		// Unlike the income checkboxes, CheckHasSpouse carries its own caption text, so it is 80
		// pixels wide instead of 16.
		CheckHasSpouse.Text = "Spouse";
		CheckHasSpouse.CheckedChanged += new System.EventHandler(CheckHasSpouse_CheckedChanged);
		// 
		// Group Depend
		// 
		GroupDepend.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left;
		// The Top|Bottom|Left anchor set just above keeps the group's top and left edges fixed and
		// stretches its height with the page, while its 484-pixel width stays constant.
		GroupDepend.Controls.Add(GridDepend);
		GroupDepend.Controls.Add(PushDelete);
		GroupDepend.Controls.Add(PushEdit);
		GroupDepend.Controls.Add(PushAdd);
		GroupDepend.Location = new System.Drawing.Point(12, 144);
		GroupDepend.Name = "GroupDepend";
		// The group runs from y=144 to 624, leaving 9 pixels above the bottom of the 633-high
		// page.
		GroupDepend.Size = new System.Drawing.Size(484, 480);
		GroupDepend.TabIndex = 2;
		GroupDepend.TabStop = false;
		GroupDepend.Text = "Dependent Children";
		// 
		// Grid Depend
		// 
		GridDepend.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left;
		// GridDepend uses the same anchor inside the group, so it grows in height with the group;
		// its bottom at 20 + 452 = 472 sits 8 pixels inside the group's 480.
		GridDepend.AutoSelect = Library.LedgerAutoSelect.None;
		GridDepend.CanScrollH = false;
		GridDepend.CanScrollV = true;
		GridDepend.CellAlignX = Library.LedgerAlignX.Left;
		GridDepend.CellAlignY = Library.LedgerAlignY.Center;
		GridDepend.Effects = false;
		// Font is assigned here, before the FontChanged handler is attached, so this initial
		// 12-point font does not run GridDepend_FontChanged; only later font changes do.
		GridDepend.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		GridDepend.FootnoteSize = 0;
		GridDepend.GridLines = Library.LedgerGridLines.None;
		GridDepend.HeadingSize = 0;
		GridDepend.HotTracking = false;
		GridDepend.Location = new System.Drawing.Point(8, 20);
		GridDepend.Name = "GridDepend";
		GridDepend.SelectedX = -1;
		// Both selection coordinates start at -1 as set here, so code that reads them before any
		// selection sees -1.
		GridDepend.SelectedY = -1;
		GridDepend.Size = new System.Drawing.Size(396, 452);
		GridDepend.TabIndex = 0;
		// With TabStop false on the grid, Tab in this group starts at PushAdd (1).
		GridDepend.TabStop = false;
		GridDepend.TipActive = false;
		GridDepend.FontChanged += new System.EventHandler(GridDepend_FontChanged);
		// A double-click on the grid runs GridDepend_DoubleClick, a separate handler from the Edit
		// button's PushEdit_Click.
		GridDepend.DoubleClick += new System.EventHandler(GridDepend_DoubleClick);
		// 
		// Push Delete
		// 
		PushDelete.Location = new System.Drawing.Point(412, 104);
		// The button column spans x 412 to 476, right of the grid's edge at 8 + 396 = 404 and
		// within the group's 484 width.
		PushDelete.Name = "PushDelete";
		PushDelete.Size = new System.Drawing.Size(64, 24);
		PushDelete.TabIndex = 3;
		PushDelete.Text = "Delete";
		PushDelete.Click += new System.EventHandler(PushDelete_Click);
		// 
		// Push Edit
		// 
		PushEdit.Location = new System.Drawing.Point(412, 76);
		PushEdit.Name = "PushEdit";
		PushEdit.Size = new System.Drawing.Size(64, 24);
		PushEdit.TabIndex = 2;
		PushEdit.Text = "Edit";
		// Add, Edit and Delete stack at y 48, 76 and 104, 28 pixels apart, with TabIndex 1, 2 and
		// 3 top to bottom.
		PushEdit.Click += new System.EventHandler(PushEdit_Click);
		// 
		// Push Add
		// 
		PushAdd.Location = new System.Drawing.Point(412, 48);
		PushAdd.Name = "PushAdd";
		PushAdd.Size = new System.Drawing.Size(64, 24);
		PushAdd.TabIndex = 1;
		PushAdd.Text = "Add";
		PushAdd.Click += new System.EventHandler(PushAdd_Click);
		// 
		// Page Client
		// 
		PageClient.Controls.Add(PushClientEstimate);
		// PageClient adds its controls directly, with no inner panel; tab order runs from TabIndex
		// 7 (address label) up to 30 (Notes) regardless of this add order.
		PageClient.Controls.Add(TextClientDeath);
		PageClient.Controls.Add(LabelClientDeath);
		PageClient.Controls.Add(TextClientEMail);
		PageClient.Controls.Add(LabelClientEMail);
		PageClient.Controls.Add(TextClientPhone);
		PageClient.Controls.Add(LabelClientPhone);
		PageClient.Controls.Add(PushNotes);
		PageClient.Controls.Add(RadioClientSexFemale);
		PageClient.Controls.Add(RadioClientSexMale);
		PageClient.Controls.Add(LabelClientSex);
		PageClient.Controls.Add(TextClientAge);
		PageClient.Controls.Add(LabelClientAge);
		PageClient.Controls.Add(CheckClientDOB);
		PageClient.Controls.Add(DateClientDOB);
		PageClient.Controls.Add(LabelClientDOB);
		PageClient.Controls.Add(TextClientZip);
		PageClient.Controls.Add(LabelClientZip);
		PageClient.Controls.Add(DropClientState);
		PageClient.Controls.Add(LabelClientState);
		PageClient.Controls.Add(TextClientCity);
		PageClient.Controls.Add(LabelClientCity);
		PageClient.Controls.Add(TextClientAddress);
		PageClient.Controls.Add(LabelClientAddress);
		PageClient.Controls.Add(TextClientNameLast);
		PageClient.Controls.Add(TextClientNameMiddle);
		PageClient.Controls.Add(TextClientNameFirst);
		PageClient.Controls.Add(LabelClientName);
		PageClient.Controls.Add(LabelClientNameLast);
		PageClient.Controls.Add(LabelClientNameMiddle);
		PageClient.Controls.Add(LabelClientNameFirst);
		PageClient.Location = new System.Drawing.Point(4, 22);
		PageClient.Name = "PageClient";
		PageClient.Size = new System.Drawing.Size(716, 633);
		// The Client page uses the same 716×633 size and (4,22) position as the Family page.
		PageClient.TabIndex = 1;
		PageClient.Text = "Client";
		// 
		// Push ClientEstimate
		// 
		PushClientEstimate.Location = new System.Drawing.Point(404, 144);
		PushClientEstimate.Name = "PushClientEstimate";
		PushClientEstimate.Size = new System.Drawing.Size(64, 24);
		// The client Estimate button spans x 404 to 468 and follows the death-age box (25) in tab
		// order at 26.
		PushClientEstimate.TabIndex = 26;
		PushClientEstimate.Text = "Estimate";
		PushClientEstimate.Click += new System.EventHandler(PushClientEstimate_Click);
		// 
		// Text ClientDeath
		// 
		TextClientDeath.Location = new System.Drawing.Point(364, 144);
		// Same three-character cap as the spouse death-age box; the digits-only rule is not
		// enforced by MaxLength.
		TextClientDeath.MaxLength = 3;
		TextClientDeath.Name = "TextClientDeath";
		TextClientDeath.Size = new System.Drawing.Size(32, 20);
		TextClientDeath.TabIndex = 25;
		TextClientDeath.Text = "";
		TextClientDeath.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		TextClientDeath.TextChanged += new System.EventHandler(TextClientDeath_TextChanged);
		// The TextChanged plus Leave pairing matches the spouse death-age box, so per-keystroke
		// values and the finished value reach different handlers.
		TextClientDeath.Leave += new System.EventHandler(TextClientDeath_Leave);
		// 
		// Label ClientDeath
		// 
		LabelClientDeath.Location = new System.Drawing.Point(240, 148);
		LabelClientDeath.Name = "LabelClientDeath";
		LabelClientDeath.Size = new System.Drawing.Size(124, 16);
		LabelClientDeath.TabIndex = 24;
		LabelClientDeath.Text = "Assumed Age at Death";
		// 
		// Text ClientEMail
		// 
		TextClientEMail.Location = new System.Drawing.Point(64, 120);
		TextClientEMail.Name = "TextClientEMail";
		TextClientEMail.Size = new System.Drawing.Size(192, 20);
		TextClientEMail.TabIndex = 18;
		TextClientEMail.Text = "";
		// Phone and e-mail boxes set no MaxLength here and wire only TextChanged, so each
		// keystroke runs the handler.
		TextClientEMail.TextChanged += new System.EventHandler(TextClientEMail_TextChanged);
		// 
		// Label ClientEMail
		// 
		LabelClientEMail.Location = new System.Drawing.Point(8, 124);
		LabelClientEMail.Name = "LabelClientEMail";
		LabelClientEMail.Size = new System.Drawing.Size(52, 16);
		LabelClientEMail.TabIndex = 17;
		LabelClientEMail.Text = "E-Mail";
		// 
		// Text ClientPhone
		// 
		TextClientPhone.Location = new System.Drawing.Point(64, 96);
		TextClientPhone.Name = "TextClientPhone";
		TextClientPhone.Size = new System.Drawing.Size(192, 20);
		TextClientPhone.TabIndex = 16;
		TextClientPhone.Text = "";
		TextClientPhone.TextChanged += new System.EventHandler(TextClientPhone_TextChanged);
		// 
		// Label ClientPhone
		// 
		LabelClientPhone.Location = new System.Drawing.Point(8, 100);
		LabelClientPhone.Name = "LabelClientPhone";
		LabelClientPhone.Size = new System.Drawing.Size(52, 16);
		LabelClientPhone.TabIndex = 15;
		LabelClientPhone.Text = "Phone";
		// 
		// Push Notes
		// 
		PushNotes.Location = new System.Drawing.Point(64, 208);
		PushNotes.Name = "PushNotes";
		PushNotes.Size = new System.Drawing.Size(64, 24);
		// Notes has the highest TabIndex on the page (30) and sits at y=208, below the sex radio
		// buttons.
		PushNotes.TabIndex = 30;
		PushNotes.Text = "Notes";
		PushNotes.Click += new System.EventHandler(PushNotes_Click);
		// 
		// Radio ClientSexFemale
		// 
		RadioClientSexFemale.Location = new System.Drawing.Point(72, 184);
		RadioClientSexFemale.Name = "RadioClientSexFemale";
		RadioClientSexFemale.Size = new System.Drawing.Size(60, 16);
		RadioClientSexFemale.TabIndex = 29;
		RadioClientSexFemale.Text = "Female";
		// The client radios share the PageClient parent and are the only radio buttons added to it
		// here, so they are mutually exclusive and a click raises CheckedChanged on both.
		RadioClientSexFemale.CheckedChanged += new System.EventHandler(RadioClientSexFemale_CheckedChanged);
		// 
		// Radio ClientSexMale
		// 
		RadioClientSexMale.Location = new System.Drawing.Point(72, 168);
		RadioClientSexMale.Name = "RadioClientSexMale";
		RadioClientSexMale.Size = new System.Drawing.Size(60, 16);
		RadioClientSexMale.TabIndex = 28;
		RadioClientSexMale.Text = "Male";
		RadioClientSexMale.CheckedChanged += new System.EventHandler(RadioClientSexMale_CheckedChanged);
		// 
		// Label ClientSex
		// 
		LabelClientSex.Location = new System.Drawing.Point(8, 176);
		LabelClientSex.Name = "LabelClientSex";
		LabelClientSex.Size = new System.Drawing.Size(52, 16);
		LabelClientSex.TabIndex = 27;
		// The Sex label at y=176 is centred on the radio rows at 168 and 184, which together span
		// 168 to 200.
		LabelClientSex.Text = "Sex";
		// 
		// Text ClientAge
		// 
		TextClientAge.Location = new System.Drawing.Point(212, 144);
		// Same two-character limit as the spouse age box.
		TextClientAge.MaxLength = 2;
		TextClientAge.Name = "TextClientAge";
		TextClientAge.Size = new System.Drawing.Size(24, 20);
		TextClientAge.TabIndex = 23;
		TextClientAge.Text = "";
		TextClientAge.TextChanged += new System.EventHandler(TextClientAge_TextChanged);
		// As for the spouse, TextChanged sees partial ages while Leave sees the value once focus
		// leaves the box.
		TextClientAge.Leave += new System.EventHandler(TextClientAge_Leave);
		// 
		// Label ClientAge
		// 
		LabelClientAge.Location = new System.Drawing.Point(180, 148);
		LabelClientAge.Name = "LabelClientAge";
		LabelClientAge.Size = new System.Drawing.Size(28, 16);
		LabelClientAge.TabIndex = 22;
		LabelClientAge.Text = "Age";
		// 
		// Check ClientDOB
		// 
		CheckClientDOB.Location = new System.Drawing.Point(64, 148);
		CheckClientDOB.Name = "CheckClientDOB";
		CheckClientDOB.Size = new System.Drawing.Size(16, 16);
		// The client birthdate row runs 4 pixels right of the spouse row (checkbox 64 against 60,
		// date 84 against 80, age 212 against 208).
		CheckClientDOB.TabIndex = 20;
		CheckClientDOB.CheckedChanged += new System.EventHandler(CheckClientDOB_CheckedChanged);
		// 
		// Date ClientDOB
		// 
		DateClientDOB.AllowNull = false;
		DateClientDOB.CustomFormat = "MM/dd/yyyy";
		DateClientDOB.Location = new System.Drawing.Point(84, 144);
		DateClientDOB.MaxDate = new System.DateTime(2007, 10, 20, 0, 0, 0, 0);
		// As with the spouse date, both bounds are assigned before Value, keeping the initial
		// Value inside the range.
		DateClientDOB.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
		DateClientDOB.Name = "DateClientDOB";
		DateClientDOB.NullValue = false;
		DateClientDOB.Size = new System.Drawing.Size(88, 21);
		DateClientDOB.TabIndex = 21;
		// Tab from CheckClientDOB (20) skips the date box (21) and the age label (22) and lands on
		// TextClientAge (23).
		DateClientDOB.TabStop = false;
		DateClientDOB.Value = new System.DateTime(2004, 1, 1, 0, 0, 0, 0);
		DateClientDOB.Leave += new System.EventHandler(DateClientDOB_Leave);
		// A date change can run DateClientDOB_ValueChanged at once and DateClientDOB_Leave again
		// when focus moves away.
		DateClientDOB.ValueChanged += new System.EventHandler(DateClientDOB_ValueChanged);
		// 
		// Label ClientDOB
		// 
		LabelClientDOB.Location = new System.Drawing.Point(8, 148);
		LabelClientDOB.Name = "LabelClientDOB";
		LabelClientDOB.Size = new System.Drawing.Size(52, 16);
		LabelClientDOB.TabIndex = 19;
		LabelClientDOB.Text = "Birthdate";
		// 
		// Text ClientZip
		// 
		TextClientZip.Location = new System.Drawing.Point(320, 72);
		TextClientZip.Name = "TextClientZip";
		// The zip box ends at 320 + 76 = 396, lining up with the address box's right edge at 64 +
		// 332 = 396.
		TextClientZip.Size = new System.Drawing.Size(76, 20);
		TextClientZip.TabIndex = 14;
		TextClientZip.Text = "";
		TextClientZip.TextChanged += new System.EventHandler(TextClientZip_TextChanged);
		// 
		// Label ClientZip
		// 
		LabelClientZip.Location = new System.Drawing.Point(260, 76);
		LabelClientZip.Name = "LabelClientZip";
		LabelClientZip.Size = new System.Drawing.Size(56, 16);
		LabelClientZip.TabIndex = 13;
		LabelClientZip.Text = "Zip Code";
		// 
		// Drop ClientState
		// 
		DropClientState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		// The state list is a DropDownList only 44 wide, so the user picks from existing items and
		// cannot type a value.
		DropClientState.Location = new System.Drawing.Point(212, 72);
		DropClientState.Name = "DropClientState";
		DropClientState.Size = new System.Drawing.Size(44, 21);
		DropClientState.TabIndex = 12;
		// SelectedIndexChanged also fires when code sets the selection, so filling or resetting
		// the state list runs DropClientState_SelectedIndexChanged.
		DropClientState.SelectedIndexChanged += new System.EventHandler(DropClientState_SelectedIndexChanged);
		// 
		// Label ClientState
		// 
		LabelClientState.Location = new System.Drawing.Point(176, 76);
		LabelClientState.Name = "LabelClientState";
		LabelClientState.Size = new System.Drawing.Size(32, 16);
		LabelClientState.TabIndex = 11;
		LabelClientState.Text = "State";
		// 
		// Text ClientCity
		// 
		TextClientCity.Location = new System.Drawing.Point(64, 72);
		// City spans x 64 to 172, followed by the State label at 176, so city, state and zip share
		// the y=72 row without overlap.
		TextClientCity.Name = "TextClientCity";
		TextClientCity.Size = new System.Drawing.Size(108, 20);
		TextClientCity.TabIndex = 10;
		TextClientCity.Text = "";
		TextClientCity.TextChanged += new System.EventHandler(TextClientCity_TextChanged);
		// 
		// Label ClientCity
		// 
		LabelClientCity.Location = new System.Drawing.Point(8, 76);
		LabelClientCity.Name = "LabelClientCity";
		LabelClientCity.Size = new System.Drawing.Size(52, 16);
		LabelClientCity.TabIndex = 9;
		LabelClientCity.Text = "City";
		// 
		// Text ClientAddress
		// 
		TextClientAddress.Location = new System.Drawing.Point(64, 48);
		// The address box spans the full 332-pixel width from x=64, setting the right edge the
		// city-state-zip row matches.
		TextClientAddress.Name = "TextClientAddress";
		TextClientAddress.Size = new System.Drawing.Size(332, 20);
		TextClientAddress.TabIndex = 8;
		TextClientAddress.Text = "";
		TextClientAddress.TextChanged += new System.EventHandler(TextClientAddress_TextChanged);
		// 
		// Label ClientAddress
		// 
		LabelClientAddress.Location = new System.Drawing.Point(8, 52);
		LabelClientAddress.Name = "LabelClientAddress";
		LabelClientAddress.Size = new System.Drawing.Size(52, 16);
		LabelClientAddress.TabIndex = 7;
		LabelClientAddress.Text = "Address";
		// 
		// Text ClientNameLast
		// 
		TextClientNameLast.Location = new System.Drawing.Point(288, 24);
		// The client last-name box sits at x=288, 4 pixels right of the spouse last-name box at
		// 284, the same shift seen between the two birthdate rows.
		TextClientNameLast.Name = "TextClientNameLast";
	}
}
}
