using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using Library;

namespace RothForm {
	/// <summary>
	/// Summary description for Retirement Roth Conversion analysis form.
	/// </summary>
	public partial class RothForm : BaseForm {
		// Form handling methods.
		#region Form handling methods.

		private void PullDataPerson(bool mute) {
			// Only the Retrieve and Design modes copy the agent, broker and client fields into
			// DataPerson; in every other mode DataPerson keeps whatever it already held.
			switch (Mode) {
				default:
					break;
				case BaseFormMode.Retrieve:
				case BaseFormMode.Design: {
					// DataPerson is reset first so that keys from an earlier pull, such as the
					// broker fields or ClientDOB, do not survive when their inputs are now
					// disabled or unchecked.
					DataPerson.Reset();
					string first = TextAgentNameFirst.Text.Trim();
					string middle = TextAgentNameMiddle.Text.Trim();
					string last = TextAgentNameLast.Text.Trim();
					// The full name is built from the three trimmed parts and stored beside them;
					// for the client, a reversed form is also stored further down.
					string full = PersonName.NameFull(first, middle, last);
					DataPerson["AgentNameFirst"] = first;
					DataPerson["AgentNameMiddle"] = middle;
					DataPerson["AgentNameLast"] = last;
					DataPerson["AgentName"] = full;
					DataPerson["AgentAgency"] = TextAgentAgency.Text.Trim();
					DataPerson["AgentAddress"] = TextAgentAddress.Text.Trim();
					DataPerson["AgentCity"] = TextAgentCity.Text.Trim();
					// Both the code and the name of the selected state are stored, so later
					// readers of DataPerson (ReadCommon, for example) can copy either one without
					// looking the state up again.
					StateItem state = (StateItem)DropAgentState.SelectedItem;
					DataPerson["AgentStateCode"] = state.StateCode;
					DataPerson["AgentStateName"] = state.StateName;
					DataPerson["AgentZip"] = TextAgentZip.Text.Trim();
					DataPerson["AgentPhone"] = TextAgentPhone.Text.Trim();
					DataPerson["AgentEMail"] = TextAgentEMail.Text.Trim();
					DataPerson["AgentLicense"] = TextAgentLicense.Text.Trim();
					DataPerson["AgentTaxAdvisor"] = CheckTaxAdvisor.Checked;
					// Broker keys are written only while GroupBroker is enabled; with it disabled,
					// the reset above leaves no broker keys in DataPerson at all.
					if (GroupBroker.Enabled) {
						DataPerson["BrokerName"] = TextBrokerName.Text.Trim();
						DataPerson["BrokerAddress"] = TextBrokerAddress.Text.Trim();
						DataPerson["BrokerCity"] = TextBrokerCity.Text.Trim();
						state = (StateItem)DropBrokerState.SelectedItem;
						DataPerson["BrokerStateCode"] = state.StateCode;
						DataPerson["BrokerStateName"] = state.StateName;
						DataPerson["BrokerZip"] = TextBrokerZip.Text.Trim();
						DataPerson["BrokerPhone"] = TextBrokerPhone.Text.Trim();
					}
					first = TextClientNameFirst.Text.Trim();
					middle = TextClientNameMiddle.Text.Trim();
					last = TextClientNameLast.Text.Trim();
					full = PersonName.NameFull(first, middle, last);
					string rev = PersonName.NameFullReverse(first, middle, last);
					DataPerson["ClientNameFirst"] = first;
					DataPerson["ClientNameMiddle"] = middle;
					DataPerson["ClientNameLast"] = last;
					DataPerson["ClientName"] = full;
					DataPerson["ClientNameReverse"] = rev;
					DataPerson["ClientAddress"] = TextClientAddress.Text.Trim();
					DataPerson["ClientCity"] = TextClientCity.Text.Trim();
					state = (StateItem)DropClientState.SelectedItem;
					DataPerson["ClientStateCode"] = state.StateCode;
					DataPerson["ClientStateName"] = state.StateName;
					DataPerson["ClientZip"] = TextClientZip.Text.Trim();
					DataPerson["ClientPhone"] = TextClientPhone.Text.Trim();
					DataPerson["ClientEMail"] = TextClientEMail.Text.Trim();
					// ClientDOB is written only when its check box is on, so the key's absence
					// means only the typed age is known; ReadSpouse and PushDataIn handle
					// SpouseDOB the same way.
					if (CheckClientDOB.Checked) {
						DataPerson["ClientDOB"] = DateClientDOB.Value;
					}
					// The age and the assumed death age are parsed by TextForm.GetInt32. A death
					// age of 0 skips the comparison, so it is accepted. For example, age 65 with
					// death age 60 throws unless mute is set, while age 65 with death age 0
					// passes.
					int age = TextForm.GetInt32(TextClientAge.Text);
					DataPerson["ClientAge"] = age;
					int life = TextForm.GetInt32(TextClientDeath.Text);
					DataPerson["ClientLifeExpAge"] = life;
					if ((life > 0) && (life < age) && !mute) {
						throw new Validation("The assumed age age death cannot be less than the age.", TextClientDeath);
					}
					// The life-expectancy quiz packet comes from the client_quiz field, not from a
					// control.
					DataPerson["ClientLifeExpQuiz"] = client_quiz;
					// Sex is encoded as 0 for male and 1 otherwise; PushDataIn decodes the
					// spouse's value the same way, with any non-zero value meaning female.
					DataPerson["ClientSex"] = (RadioClientSexMale.Checked) ? 0 : 1;
					UTF8Encoding utf8 = new UTF8Encoding();
					// Notes are stored as UTF-8 bytes rather than as a string.
					DataPerson["Notes"] = utf8.GetBytes(client_notes);
					break;
				}
			}
		}

		#endregion

		// Data methods.
		#region Data methods.

		private void PushDataIn() {
			// Each section follows the same order: set the Has check box, call its Resolve method,
			// and only then fill the fields if the panel is enabled. Testing the panel before
			// Resolve would read the enabled state from before the check box changed.
			CheckHasSpouse.Checked = DataIn.GetBoolean("HasSpouse");
			ResolveHasSpouse();
			if (PanelHasSpouse.Enabled) {
				TextSpouseNameFirst.Text = DataIn.GetString("SpouseNameFirst");
				TextSpouseNameMiddle.Text = DataIn.GetString("SpouseNameMiddle");
				TextSpouseNameLast.Text = DataIn.GetString("SpouseNameLast");
				// A stored DOB takes precedence over a stored age. Without a DOB, the age text is
				// filled, the date picker is set to today, and its check box is cleared.
				if (DataIn.TestValue("SpouseDOB")) {
					DateSpouseDOB.Value = DataIn.GetDateTime("SpouseDOB");
					CheckSpouseDOB.Checked = true;
				}
				else {
					int age = DataIn.GetInt32("SpouseAge");
					TextSpouseAge.Text = TextForm.SetInteger(age);
					DateSpouseDOB.Value = DateTime.Today;
					CheckSpouseDOB.Checked = false;
				}
				// ResolveSpouseDOB runs after either branch, once CheckSpouseDOB holds its final
				// value.
				ResolveSpouseDOB();
				TextSpouseDeath.Text = TextForm.SetInteger(DataIn.GetInt32("SpouseLifeExpAge"));
				spouse_quiz = DataIn.GetPacket("SpouseLifeExpQuiz");
				switch (DataIn.GetInt32("SpouseSex")) {
					case 0:
						RadioSpouseSexMale.Checked = true;
						break;
					default:
						RadioSpouseSexFemale.Checked = true;
						break;
				}
			}
			// Dependents are rebuilt from scratch. The list is cleared even when DataIn has no
			// Dependent array, so such input leaves the form with no dependents.
			list_depend.Clear();
			if (DataIn.TestArray("Dependent")) {
				int lim = DataIn.SizeArray("Dependent");
				for (int index = 0; index < lim; index++) {
					Packet d = DataIn.GetPacket("Dependent", index);
					list_depend.Add(d);
				}
			}
			DependentSort(0);
			DependentFill(0);
			CheckClientSecurity.Checked = DataIn.GetBoolean("HasClientSecurity");
			ResolveHasClientSecurity();
			if (PanelClientSecurity.Enabled) {
				// Client income blocks are pushed over AgeStart to AgeStop, the same range
				// ReadIncome uses when pulling them back.
				client_security.Push(DataIn, "ClientSecurity", AgeStart, AgeStop);
			}
			CheckClientBenefit.Checked = DataIn.GetBoolean("HasClientBenefit");
			ResolveHasClientBenefit();
			if (PanelClientBenefit.Enabled) {
				client_benefit.Push(DataIn, "ClientBenefit", AgeStart, AgeStop);
			}
			CheckClientSalary.Checked = DataIn.GetBoolean("HasClientSalary");
			ResolveHasClientSalary();
			if (PanelClientSalary.Enabled) {
				client_salary.Push(DataIn, "ClientSalary", AgeStart, AgeStop);
			}
			CheckClientAnnuity.Checked = DataIn.GetBoolean("HasClientAnnuity");
			ResolveHasClientAnnuity();
			if (PanelClientAnnuity.Enabled) {
				client_annuity.Push(DataIn, "ClientAnnuity", AgeStart, AgeStop);
			}
			CheckClientOther.Checked = DataIn.GetBoolean("HasClientOther");
			ResolveHasClientOther();
			if (PanelClientOther.Enabled) {
				client_other.Push(DataIn, "ClientOther", AgeStart, AgeStop);
			}
			// Spouse income uses the spouse age just written to TextSpouseAge as its start and a
			// fixed 100 as its stop. ReadIncome uses the same pair, so the two must change
			// together.
			if (GroupSpouseIncome.Enabled) {
				int age = TextForm.GetInt32(TextSpouseAge.Text);
				int max_age = 100;
				CheckSpouseSecurity.Checked = DataIn.GetBoolean("HasSpouseSecurity");
				ResolveHasSpouseSecurity();
				if (PanelSpouseSecurity.Enabled) {
					spouse_security.Push(DataIn, "SpouseSecurity", age, max_age);
				}
				CheckSpouseBenefit.Checked = DataIn.GetBoolean("HasSpouseBenefit");
				ResolveHasSpouseBenefit();
				if (PanelSpouseBenefit.Enabled) {
					spouse_benefit.Push(DataIn, "SpouseBenefit", age, max_age);
				}
				CheckSpouseSalary.Checked = DataIn.GetBoolean("HasSpouseSalary");
				ResolveHasSpouseSalary();
				if (PanelSpouseSalary.Enabled) {
					spouse_salary.Push(DataIn, "SpouseSalary", age, max_age);
				}
				CheckSpouseAnnuity.Checked = DataIn.GetBoolean("HasSpouseAnnuity");
				ResolveHasSpouseAnnuity();
				if (PanelSpouseAnnuity.Enabled) {
					spouse_annuity.Push(DataIn, "SpouseAnnuity", age, max_age);
				}
				CheckSpouseOther.Checked = DataIn.GetBoolean("HasSpouseOther");
				ResolveHasSpouseOther();
				if (PanelSpouseOther.Enabled) {
					spouse_other.Push(DataIn, "SpouseOther", age, max_age);
				}
			}
			// TaxStatus is clamped into the drop list's index range; with four items, a stored 7
			// selects index 3 and a stored -2 selects index 0.
			DropTaxStatus.SelectedIndex = Math.Max(0, Math.Min(DropTaxStatus.Items.Count - 1, DataIn.GetInt32("TaxStatus")));
			CheckTaxDeduct.Checked = DataIn.GetBoolean("CanDeduct");
			ResolveCanDeduct();
			if (PanelTaxDeduct.Enabled) {
				TextTaxDeduct.Text = TextForm.SetDollar(DataIn.GetDecimal("TaxDeduct"), 0);
			}
			// Inflation is clamped to -10 through 10 and the bump rate to -15 through 15 before
			// being shown with two decimals; a stored inflation of 12.5 displays as 10.
			TextTaxInflation.Text = TextForm.SetPercent(Math.Max(-10.0m, Math.Min(10.0m, DataIn.GetDecimal("TaxInflation"))), 2);
			TextTaxBumpRate.Text = TextForm.SetPercent(Math.Max(-15.0m, Math.Min(15.0m, DataIn.GetDecimal("TaxBumpRate"))), 2);
			// DropFind selects the entry in DropTaxBumpYear that matches the stored bump year.
			DropFind(DropTaxBumpYear, DataIn.GetInt32("TaxBumpYear"));
			CheckSaving.Checked = DataIn.GetBoolean("HasSaving");
			ResolveHasSaving();
			if (PanelSaving.Enabled) {
				TextSavingValue.Text = TextForm.SetDollar(DataIn.GetDecimal("SavingValue"), 0);
				// Asset rates are capped only from above, by max_rate_asset; a negative stored
				// rate is shown as it is.
				TextSavingRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, DataIn.GetDecimal("SavingRate")), 2);
				outlay_saving.Push(DataIn, "Saving", AgeStart, AgeStop);
			}
			CheckDeposit.Checked = DataIn.GetBoolean("HasDeposit");
			ResolveHasDeposit();
			if (PanelDeposit.Enabled) {
				TextDepositValue.Text = TextForm.SetDollar(DataIn.GetDecimal("DepositValue"), 0);
				TextDepositRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, DataIn.GetDecimal("DepositRate")), 2);
				outlay_deposit.Push(DataIn, "Deposit", AgeStart, AgeStop);
			}
			CheckAnnuity.Checked = DataIn.GetBoolean("HasAnnuity");
			ResolveHasAnnuity();
			if (PanelAnnuity.Enabled) {
				TextAnnuityValue.Text = TextForm.SetDollar(DataIn.GetDecimal("AnnuityValue"), 0);
				TextAnnuityRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, DataIn.GetDecimal("AnnuityRate")), 2);
				TextAnnuityCost.Text = TextForm.SetDollar(DataIn.GetDecimal("AnnuityCost"), 0);
				outlay_annuity.Push(DataIn, "Annuity", AgeStart, AgeStop);
			}
			CheckPlan.Checked = DataIn.GetBoolean("HasPlan");
			ResolveHasPlan();
			if (PanelPlan.Enabled) {
				TextPlanValue.Text = TextForm.SetDollar(DataIn.GetDecimal("PlanValue"), 0);
				TextPlanRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, DataIn.GetDecimal("PlanRate")), 2);
				TextPlanCost.Text = TextForm.SetDollar(DataIn.GetDecimal("PlanCost"), 0);
				outlay_plan.Push(DataIn, "Plan", AgeStart, AgeStop);
				CheckPlanReinvest.Checked = DataIn.GetBoolean("PlanReinvest");
			}
			CheckRoth.Checked = DataIn.GetBoolean("HasRoth");
			ResolveHasRoth();
			if (PanelRoth.Enabled) {
				TextRothValue.Text = TextForm.SetDollar(DataIn.GetDecimal("RothValue"), 0);
				TextRothRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, DataIn.GetDecimal("RothRate")), 2);
				TextRothCost.Text = TextForm.SetDollar(DataIn.GetDecimal("RothCost"), 0);
				outlay_roth.Push(DataIn, "Roth", AgeStart, AgeStop);
			}
			CheckStock.Checked = DataIn.GetBoolean("HasStock");
			ResolveHasStock();
			if (PanelStock.Enabled) {
				TextStockValue.Text = TextForm.SetDollar(DataIn.GetDecimal("StockValue"), 0);
				TextStockRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, DataIn.GetDecimal("StockRate")), 2);
				TextStockCost.Text = TextForm.SetDollar(DataIn.GetDecimal("StockCost"), 0);
				outlay_stock.Push(DataIn, "Stock", AgeStart, AgeStop);
			}
			// Home value and rate are filled unconditionally and before ResolveHome. Only the cost
			// and loan fields depend on PanelHome being enabled.
			TextHomeValue.Text = TextForm.SetDollar(DataIn.GetDecimal("HomeValue"), 0);
			TextHomeRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, DataIn.GetDecimal("HomeRate")), 2);
			ResolveHome();
			if (PanelHome.Enabled) {
				TextHomeCost.Text = TextForm.SetDollar(DataIn.GetDecimal("HomeCost"), 0);
				TextMortBalance.Text = TextForm.SetDollar(DataIn.GetDecimal("HomeMortBalance"), 0);
				// Loan rates are capped from above by max_rate_loan, not by the asset cap.
				TextMortRate.Text = TextForm.SetPercent(Math.Min(max_rate_loan, DataIn.GetDecimal("HomeMortRate")), 2);
				// Balance and rate are set before ResolveMortgage. The payment is set, and
				// ResolveMortgageCount is called, only if that step leaves PanelMortgage enabled;
				// the credit line below follows the same order.
				ResolveMortgage();
				if (PanelMortgage.Enabled) {
					TextMortPayment.Text = TextForm.SetDollar(DataIn.GetDecimal("HomeMortPayment"), 0);
					ResolveMortgageCount();
				}
				TextCreditBalance.Text = TextForm.SetDollar(DataIn.GetDecimal("HomeCreditBalance"), 0);
				TextCreditRate.Text = TextForm.SetPercent(Math.Min(max_rate_loan, DataIn.GetDecimal("HomeCreditRate")), 2);
				ResolveCredit();
				if (PanelCredit.Enabled) {
					TextCreditPayment.Text = TextForm.SetDollar(DataIn.GetDecimal("HomeCreditPayment"), 0);
					ResolveCreditCount();
				}
			}
			// Each conversion keeps its stored year but takes today's month and day, and is then
			// moved to today if that falls before today. If today is February 29 and the stored
			// year is not a leap year, DaysInMonth limits the day to 28. Any stored year earlier
			// than the current one ends up as today.
			list_convert.Clear();
			if (DataIn.TestArray("Conversion")) {
				DateTime today = DateTime.Today;
				int lim = DataIn.SizeArray("Conversion");
				for (int index = 0; index < lim; index++) {
					Packet d = DataIn.GetPacket("Conversion", index);
					int year = d.GetDateTime("Date").Year;
					int month  = today.Month;
					int day = Math.Min(today.Day, DateTime.DaysInMonth(year, month));
					d["Date"] = new DateTime(year, month, day);
					if (d.GetDateTime("Date") < today) {
						d["Date"] = today;
					}
					list_convert.Add(d);
				}
			}
			ConversionSort(0);
			ConversionFill(0);
			// Desired income is read per age index over the half-open range AgeStart to AgeStop,
			// so desired must have room for index AgeStop minus one.
			for (int index = AgeStart; index < AgeStop; index++) {
				desired[index] = DataIn.GetDecimal("DesiredIncome", index);
			}
			CheckMatch.Checked = DataIn.GetBoolean("MatchIncome");
		}

		/// <summary>
		/// Every output packet gets the BetaRelease contents, Debug set to false, VNum, today's
		/// date, the client's state and the age range. The state values are read from DataPerson,
		/// so they reflect the last PullDataPerson.
		/// </summary>
		private void ReadCommon(Packet d, bool mute) {
			d.Import(BetaRelease);
			d["Debug"] = false;
			d["Version"] = VNum;
			d["DateOfProposal"] = DateTime.Today;
			d["PropStateCode"] = DataPerson["ClientStateCode"];
			d["PropStateName"] = DataPerson["ClientStateName"];
			d["AgeStart"] = AgeStart;
			d["AgeStop"] = AgeStop;
		}

		private void ReadSpouse(Packet d, bool mute) {
			// HasSpouse is always written; the spouse details are written only while
			// PanelHasSpouse is enabled.
			bool has_spouse = CheckHasSpouse.Checked;
			d["HasSpouse"] = has_spouse;
			if (PanelHasSpouse.Enabled) {
				string first = TextSpouseNameFirst.Text.Trim();
				string middle = TextSpouseNameMiddle.Text.Trim();
				string last = TextSpouseNameLast.Text.Trim();
				// A spouse needs at least one name part when a spouse is present; mute skips this
				// check.
				if ((first.Length == 0) && (middle.Length == 0) && (last.Length == 0) && !mute) {
					throw new Validation("Enter the spouse name.", TextSpouseNameFirst);
				}
				string full = PersonName.NameFull(first, middle, last);
				string rev = PersonName.NameFullReverse(first, middle, last);
				d["SpouseNameFirst"] = first;
				d["SpouseNameMiddle"] = middle;
				d["SpouseNameLast"] = last;
				d["SpouseName"] = full;
				d["SpouseNameReverse"] = rev;
				// SpouseDOB is written only when its check box is on, which is the case PushDataIn
				// detects with TestValue.
				if (CheckSpouseDOB.Checked) {
					d["SpouseDOB"] = DateSpouseDOB.Value;
				}
				int age = TextForm.GetInt32(TextSpouseAge.Text);
				d["SpouseAge"] = age;
				int life = TextForm.GetInt32(TextSpouseDeath.Text);
				d["SpouseLifeExpAge"] = life;
				// This is the same rule as for the client: a positive death age below the current
				// age throws unless mute is set, and a death age of 0 passes.
				if ((life > 0) && (life < age) && !mute) {
					throw new Validation("The assumed age age death cannot be less than the age.", TextSpouseDeath);
				}
				d["SpouseLifeExpQuiz"] = spouse_quiz;
				// Spouse sex uses the same 0 for male, 1 otherwise encoding that PushDataIn
				// decodes.
				if (RadioSpouseSexMale.Checked) {
					d["SpouseSex"] = 0;
				}
				else {
					d["SpouseSex"] = 1;
				}
			}
		}

		/// <summary>
		/// Each dependent packet is stored at its list position in the Dependent array; an empty
		/// list writes no Dependent entries.
		/// </summary>
		private void ReadDependent(Packet d, bool mute) {
			int lim = list_depend.Count;
			for (int index = 0; index < lim; index++) {
				Packet d_depend = (Packet)list_depend[index];
				d["Dependent", index] = d_depend;
			}
		}

		/// <summary>
		/// This mirrors the income half of PushDataIn: each Has flag is always written, and the
		/// detail is pulled only when its panel is enabled. The client range is AgeStart to
		/// AgeStop; the spouse range runs from the typed spouse age to 100.
		/// </summary>
		private void ReadIncome(Packet d, bool mute) {
			d["HasClientSecurity"] = CheckClientSecurity.Checked;
			if (PanelClientSecurity.Enabled) {
				client_security.Pull(d, "ClientSecurity", AgeStart, AgeStop);
			}
			d["HasClientBenefit"] = CheckClientBenefit.Checked;
			if (PanelClientBenefit.Enabled) {
				client_benefit.Pull(d, "ClientBenefit", AgeStart, AgeStop);
			}
			d["HasClientSalary"] = CheckClientSalary.Checked;
			if (PanelClientSalary.Enabled) {
				client_salary.Pull(d, "ClientSalary", AgeStart, AgeStop);
			}
			d["HasClientAnnuity"] = CheckClientAnnuity.Checked;
			if (PanelClientAnnuity.Enabled) {
				client_annuity.Pull(d, "ClientAnnuity", AgeStart, AgeStop);
			}
			d["HasClientOther"] = CheckClientOther.Checked;
			if (PanelClientOther.Enabled) {
				client_other.Pull(d, "ClientOther", AgeStart, AgeStop);
			}
			if (GroupSpouseIncome.Enabled) {
				int age = TextForm.GetInt32(TextSpouseAge.Text);
				int max_age = 100;
				d["HasSpouseSecurity"] = CheckSpouseSecurity.Checked;
				if (PanelSpouseSecurity.Enabled) {
					spouse_security.Pull(d, "SpouseSecurity", age, max_age);
				}
				d["HasSpouseBenefit"] = CheckSpouseBenefit.Checked;
				if (PanelSpouseBenefit.Enabled) {
					spouse_benefit.Pull(d, "SpouseBenefit", age, max_age);
				}
				d["HasSpouseSalary"] = CheckSpouseSalary.Checked;
				if (PanelSpouseSalary.Enabled) {
					spouse_salary.Pull(d, "SpouseSalary", age, max_age);
				}
				d["HasSpouseAnnuity"] = CheckSpouseAnnuity.Checked;
				if (PanelSpouseAnnuity.Enabled) {
					spouse_annuity.Pull(d, "SpouseAnnuity", age, max_age);
				}
				d["HasSpouseOther"] = CheckSpouseOther.Checked;
				if (PanelSpouseOther.Enabled) {
					spouse_other.Pull(d, "SpouseOther", age, max_age);
				}
			}
		}

		/// <summary>
		/// Values and rates are written as parsed from the text boxes; the max_rate_asset cap is
		/// applied only when PushDataIn fills those boxes.
		/// </summary>
		private void ReadAccount(Packet d, bool mute) {
			d["HasSaving"] = CheckSaving.Checked;
			if (PanelSaving.Enabled) {
				d["SavingValue"] = TextForm.GetDecimal(TextSavingValue.Text);
				d["SavingRate"] = TextForm.GetDecimal(TextSavingRate.Text);
				outlay_saving.Pull(d, "Saving", AgeStart, AgeStop);
			}
			d["HasDeposit"] = CheckDeposit.Checked;
			if (PanelDeposit.Enabled) {
				d["DepositValue"] = TextForm.GetDecimal(TextDepositValue.Text);
				d["DepositRate"] = TextForm.GetDecimal(TextDepositRate.Text);
				outlay_deposit.Pull(d, "Deposit", AgeStart, AgeStop);
			}
			d["HasAnnuity"] = CheckAnnuity.Checked;
			if (PanelAnnuity.Enabled) {
				d["AnnuityValue"] = TextForm.GetDecimal(TextAnnuityValue.Text);
				d["AnnuityRate"] = TextForm.GetDecimal(TextAnnuityRate.Text);
				d["AnnuityCost"] = TextForm.GetDecimal(TextAnnuityCost.Text);
				outlay_annuity.Pull(d, "Annuity", AgeStart, AgeStop);
			}
			d["HasPlan"] = CheckPlan.Checked;
			if (PanelPlan.Enabled) {
				d["PlanValue"] = TextForm.GetDecimal(TextPlanValue.Text);
				d["PlanRate"] = TextForm.GetDecimal(TextPlanRate.Text);
				d["PlanCost"] = TextForm.GetDecimal(TextPlanCost.Text);
				outlay_plan.Pull(d, "Plan", AgeStart, AgeStop);
				// PlanReinvest is written only inside the plan panel, matching where PushDataIn
				// restores it.
				d["PlanReinvest"] = CheckPlanReinvest.Checked;
			}
			d["HasRoth"] = CheckRoth.Checked;
			if (PanelRoth.Enabled) {
				d["RothValue"] = TextForm.GetDecimal(TextRothValue.Text);
				d["RothRate"] = TextForm.GetDecimal(TextRothRate.Text);
				d["RothCost"] = TextForm.GetDecimal(TextRothCost.Text);
				outlay_roth.Pull(d, "Roth", AgeStart, AgeStop);
			}
			d["HasStock"] = CheckStock.Checked;
			if (PanelStock.Enabled) {
				d["StockValue"] = TextForm.GetDecimal(TextStockValue.Text);
				d["StockRate"] = TextForm.GetDecimal(TextStockRate.Text);
				d["StockCost"] = TextForm.GetDecimal(TextStockCost.Text);
				outlay_stock.Pull(d, "Stock", AgeStart, AgeStop);
			}
		}

		/// <summary>
		/// Home value and rate are always written; cost, mortgage and credit values are written
		/// only while PanelHome is enabled.
		/// </summary>
		private void ReadResidence(Packet d, bool mute) {
			d["HomeValue"] = TextForm.GetDecimal(TextHomeValue.Text);
			d["HomeRate"] = TextForm.GetDecimal(TextHomeRate.Text);
			if (PanelHome.Enabled) {
				d["HomeCost"] = TextForm.GetDecimal(TextHomeCost.Text);
				d["HomeMortBalance"] = TextForm.GetDecimal(TextMortBalance.Text);
				d["HomeMortRate"] = TextForm.GetDecimal(TextMortRate.Text);
				if (PanelMortgage.Enabled) {
					// When the mortgage panel is enabled, mode 3 and the payment are written. An
					// empty TextMortCount is treated as invalid mortgage input and, unless mute is
					// set, the error is raised against the balance box.
					d["HomeMortMode"] = 3;
					d["HomeMortPayment"] = TextForm.GetDecimal(TextMortPayment.Text);
					if ((TextMortCount.Text.Length == 0) && !mute) {
						throw new Validation("Enter valid mortgage parameters.", TextMortBalance);
					}
				}
				d["HomeCreditBalance"] = TextForm.GetDecimal(TextCreditBalance.Text);
				d["HomeCreditRate"] = TextForm.GetDecimal(TextCreditRate.Text);
				if (PanelCredit.Enabled) {
					// The credit loan uses the same rule: mode 3 plus the payment, and an empty
					// TextCreditCount throws against the balance box unless mute is set.
					d["HomeCreditMode"] = 3;
					d["HomeCreditPayment"] = TextForm.GetDecimal(TextCreditPayment.Text);
					if ((TextCreditCount.Text.Length == 0) && !mute) {
						throw new Validation("Enter valid credit loan parameters.", TextCreditBalance);
					}
				}
			}
		}

		/// <summary>
		/// Checks each planned conversion against pool_list, looked up by its ProductIndex code. A
		/// code not found gives "Cannot find product"; a pooled item whose Select is false gives
		/// "not available". Unless mute is set, the first failing row is selected in GridConvert and
		/// the error is thrown against PushRothEdit. A row is written to d only after its checks
		/// pass, so a throw leaves later rows unwritten.
		/// </summary>
		private void ReadRoth(Packet d, bool mute) {
			bool early_okay = true;
			int lim = list_convert.Count;
			for (int index = 0; index < lim; index++) {
				string error = string.Empty;
				Packet d_convert = (Packet)list_convert[index];
				string index_code = d_convert.GetString("ProductIndex");
				string name_company = d_convert.GetString("NameCompany");
				string name_product = d_convert.GetString("NameProduct");
				// pool_list is indexed by the product code. A code that is not present yields
				// null, which takes the "Cannot find product" branch.
				PoolItem pitem = (PoolItem)pool_list[index_code];
				if (pitem != null) {
					if (pitem.Select) {
						// The age is computed from TheAge.DOB at the conversion date and is used
						// as the first index of the Withdrawal series.
						int age = PersonAge.CalcAgeLast(TheAge.DOB, d_convert.GetDateTime("Date"));
						if (!early_okay) {
							bool early = false;
							// A withdrawal above zero at any of the five ages from the conversion
							// age onward marks the row as early; at age 60, that means ages 60
							// through 64. A RiderAge below the conversion age plus five, here
							// below 65, also marks it early.
							for (int year = 0; year < 5; year++) {
								if (d_convert.GetDecimal("Withdrawal", age + year) > 0m) {
									early = true;
									break;
								}
							}
							if (d_convert.TestValue("RiderAge") && (d_convert.GetInt32("RiderAge") < (age + 5))) {
								early = true;
							}
							if (early) {
								error = "You must wait five years before drawing income from a Roth conversion.";
							}
						}
					}
					else {
						error = "Product \"" + name_product + "\" is not available.";
					}
				}
				else {
					error = "Cannot find product \"" + name_product + "\".";
				}
				// With mute set, rows that fail their checks are still written to d.
				if ((error.Length > 0) && !mute) {
					GridConvert.SelectedY = index;
					throw new Validation(error, PushRothEdit);
				}
				// Each conversion keeps its list index in the Conversion array, so stored rows
				// line up with the rows of GridConvert.
				d["Conversion", index] = d_convert;
			}
		}

		/// <summary>
		/// Desired income is written over the same half-open AgeStart to AgeStop range that
		/// PushDataIn reads back.
		/// </summary>
		private void ReadDesired(Packet d, bool mute) {
			for (int index = AgeStart; index < AgeStop; index++) {
				d["DesiredIncome", index] = desired[index];
			}
		}

		#endregion
	}
}
