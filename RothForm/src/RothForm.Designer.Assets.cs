/*
 * Sets up the controls of the asset rows, the home and loan groups, and the income page's tax
 * groups. For each control it sets position, size, tab order and caption, and wires its
 * Enter/Leave, Click, CheckedChanged or SelectedIndexChanged handlers. Nesting is built by adding
 * children to a parent's Controls, and every Location is relative to that parent. The nesting
 * matters to the data code: each asset row keeps its boxes inside a panel next to a check box that
 * sits outside it, and PushDataIn and the Read methods load or save a row only while its panel is
 * enabled. The method only assigns properties on existing fields, so every control must be
 * constructed before it runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Library;

namespace RothForm {
	public partial class RothForm : BaseForm {
    /// <summary>
    /// Lays out entry boxes and wires their Enter/Leave handlers; payment counts are read-only.
    /// </summary>
    private void InitializeAssets(){

			// 
			// TextHomeCost
			// 
			this.TextHomeCost.Text = "";
			// Right alignment is used on every money, rate and count box here, so figures line up
			// on their last digit. This box is loaded and saved only while PanelHome is enabled.
			this.TextHomeCost.TextAlign = HorizontalAlignment.Right;
			// Each editable box gets its own Leave and Enter handler, named after the box.
			// Read-only count boxes get none.
			this.TextHomeCost.Leave += new EventHandler( this.TextHomeCost_Leave );
			this.TextHomeCost.Enter += new EventHandler( this.TextHomeCost_Enter );
			
			// 
			// LabelHomeCost
			// 
			this.LabelHomeCost.Location = new Point( 0, 4 );
			// The label sits at y=4 beside a 20-pixel box at y=0. This 4-pixel drop recurs for
			// every label and box pair in this method.
			this.LabelHomeCost.Name = "LabelHomeCost";
			this.LabelHomeCost.Size = new Size(116, 16);
			this.LabelHomeCost.TabIndex = 2;
			this.LabelHomeCost.Text = "Purchase Price";
			
			// 
			// GroupCredit
			// 
			this.GroupCredit.Controls.Add(this.TextCreditRate);
			// Balance and rate sit directly in the group, while the payment and count sit in
			// PanelCredit. PushDataIn fills balance and rate, calls ResolveCredit, and loads the
			// payment only if PanelCredit is then enabled, so this split decides which credit
			// fields are gated.
			this.GroupCredit.Controls.Add(this.LabelCreditRate);
			this.GroupCredit.Controls.Add(this.PanelCredit);
			this.GroupCredit.Controls.Add(this.TextCreditBalance);
			this.GroupCredit.Controls.Add(this.LabelCreditBalance);
			// GroupMortgage starts at x=232 and is 224 wide, so it ends at 456; this group starts
			// at 468, leaving a 12-pixel gap. Both loan groups are 224 by 152 so they sit side by
			// side.
			this.GroupCredit.Location = new Point(468, 16);
			this.GroupCredit.Name = "GroupCredit";
			this.GroupCredit.Size = new Size(224, 152);
			// TabIndex 6 follows GroupMortgage's 5, so tabbing moves from the mortgage to the
			// credit line.
			this.GroupCredit.TabIndex = 6;
			// A group box with TabStop false never takes focus itself; tabbing goes straight to
			// its children.
			this.GroupCredit.TabStop = false;
			this.GroupCredit.Text = "Equity line of credit";
			
			// 
			// TextCreditRate
			// 
			this.TextCreditRate.Location = new Point(160, 44);
			// The box is at x=160 and 52 wide, so its right edge is at 212, the same as the
			// balance box (128 + 84).
			this.TextCreditRate.Name = "TextCreditRate";
			this.TextCreditRate.Size = new Size(52, 20);
			this.TextCreditRate.TabIndex = 3;
			this.TextCreditRate.Text = "";
			// Loaded rates are capped at max_rate_loan in PushDataIn before they appear here;
			// typed values are stored as entered.
			this.TextCreditRate.TextAlign = HorizontalAlignment.Right;
			this.TextCreditRate.Leave += new EventHandler( this.TextCreditRate_Leave );
			this.TextCreditRate.Enter += new EventHandler( this.TextCreditRate_Enter );
			
			// 
			// LabelCreditRate
			// 
			this.LabelCreditRate.Location = new Point(8, 48);
			// y=48 is the box's y of 44 plus the usual 4-pixel label drop.
			this.LabelCreditRate.Name = "LabelCreditRate";
			this.LabelCreditRate.Size = new Size(116, 16);
			this.LabelCreditRate.TabIndex = 2;
			this.LabelCreditRate.Text = "Interest Rate";
			
			// 
			// PanelCredit
			// 
			this.PanelCredit.Controls.Add(this.LabelCreditNote);
			// The panel holds the note, count label, count box and payment box. Disabling it
			// covers both the payment and the computed count at once.
			this.PanelCredit.Controls.Add(this.LabelCreditCount);
			this.PanelCredit.Controls.Add(this.TextCreditCount);
			this.PanelCredit.Controls.Add(this.TextCreditPayment);
			this.PanelCredit.Controls.Add(this.LabelCreditPayment);
			// y=68 puts the panel just under the rate box, which spans 44 to 64.
			this.PanelCredit.Location = new Point(8, 68);
			this.PanelCredit.Name = "PanelCredit";
			// 80 pixels of height fit the payment row at 0, the count row at 24 and the 28-pixel
			// note at 52, which ends exactly at 80.
			this.PanelCredit.Size = new Size(208, 80);
			// TabIndex 4 comes after the rate box's 3, so tab order runs balance, rate, then
			// payment and count inside the panel.
			this.PanelCredit.TabIndex = 4;
			
			// 
			// LabelCreditNote
			// 
			this.LabelCreditNote.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((Byte)(0)));
			// The note uses a small italic font so that its two lines fit the 28-pixel height.
			this.LabelCreditNote.Location = new Point(0, 52);
			this.LabelCreditNote.Name = "LabelCreditNote";
			this.LabelCreditNote.Size = new Size(204, 28);
			this.LabelCreditNote.TabIndex = 4;
			// This advice pairs with ReadResidence, which throws "Enter valid credit loan
			// parameters." when this panel is enabled, the count box is empty and mute is false.
			this.LabelCreditNote.Text = "If Payments Remaining is blank, increase the Monthly Payment";
			
			// 
			// LabelCreditCount
			// 
			this.LabelCreditCount.Location = new Point(0, 28);
			this.LabelCreditCount.Name = "LabelCreditCount";
			this.LabelCreditCount.Size = new Size(116, 16);
			this.LabelCreditCount.TabIndex = 2;
			this.LabelCreditCount.Text = "Payments Remaining";
			
			// 
			// TextCreditCount
			// 
			this.TextCreditCount.Location = new Point(172, 24);
			// MaxLength caps only what the user types. Text set from code is not cut to three
			// characters.
			this.TextCreditCount.MaxLength = 3;
			this.TextCreditCount.Name = "TextCreditCount";
			// Because the box is read-only, its value must be filled in code. PushDataIn calls
			// ResolveCreditCount right after loading the payment.
			this.TextCreditCount.ReadOnly = true;
			this.TextCreditCount.Size = new Size(32, 20);
			// The x of 172 plus a width of 32 gives a right edge of 204, matching the payment
			// box's edge (120 + 84).
			this.TextCreditCount.TabIndex = 3;
			this.TextCreditCount.Text = "";
			this.TextCreditCount.TextAlign = HorizontalAlignment.Right;
			
			// 
			// TextCreditPayment
			// 
			this.TextCreditPayment.Location = new Point(120, 0);
			// Inside the panel at x=8, a box at x=120 lands at 128 in the group, the same left
			// edge as the balance box above.
			this.TextCreditPayment.Name = "TextCreditPayment";
			this.TextCreditPayment.Size = new Size(84, 20);
			// TabIndex 1 makes the payment the first stop inside the panel. The read-only count
			// (3) still takes focus after it.
			this.TextCreditPayment.TabIndex = 1;
			this.TextCreditPayment.Text = "";
			this.TextCreditPayment.TextAlign = HorizontalAlignment.Right;
			this.TextCreditPayment.Leave += new EventHandler( this.TextCreditPayment_Leave );
			this.TextCreditPayment.Enter += new EventHandler( this.TextCreditPayment_Enter );
			
			// 
			// LabelCreditPayment
			// 
			this.LabelCreditPayment.Location = new Point(0, 4);
			this.LabelCreditPayment.Name = "LabelCreditPayment";
			this.LabelCreditPayment.Size = new Size(116, 16);
			this.LabelCreditPayment.TabIndex = 0;
			this.LabelCreditPayment.Text = "Monthly Payment";
			
			// 
			// TextCreditBalance
			// 
			this.TextCreditBalance.Location = new Point(128, 20);
			// The balance is the first field of the group. ReadResidence aims its empty-count
			// Validation at this box, not at the read-only count.
			this.TextCreditBalance.Name = "TextCreditBalance";
			this.TextCreditBalance.Size = new Size(84, 20);
			this.TextCreditBalance.TabIndex = 1;
			this.TextCreditBalance.Text = "";
			this.TextCreditBalance.TextAlign = HorizontalAlignment.Right;
			this.TextCreditBalance.Leave += new EventHandler( this.TextCreditBalance_Leave );
			// Balance and rate are saved whenever PanelHome is enabled, even when PanelCredit is
			// not.
			this.TextCreditBalance.Enter += new EventHandler( this.TextCreditBalance_Enter );
			
			// 
			// LabelCreditBalance
			// 
			this.LabelCreditBalance.Location = new Point(8, 24);
			this.LabelCreditBalance.Name = "LabelCreditBalance";
			this.LabelCreditBalance.Size = new Size(116, 16);
			this.LabelCreditBalance.TabIndex = 0;
			this.LabelCreditBalance.Text = "Balance";
			
			// 
			// GroupMortgage
			// 
			this.GroupMortgage.Controls.Add(this.TextMortRate);
			// The mortgage group copies every offset of the credit group, so matching fields line
			// up across the two.
			this.GroupMortgage.Controls.Add(this.LabelMortRate);
			this.GroupMortgage.Controls.Add(this.PanelMortgage);
			this.GroupMortgage.Controls.Add(this.TextMortBalance);
			this.GroupMortgage.Controls.Add(this.LabelMortBalance);
			this.GroupMortgage.Location = new Point(232, 16);
			this.GroupMortgage.Name = "GroupMortgage";
			this.GroupMortgage.Size = new Size(224, 152);
			// TabIndex 5 places the mortgage before the credit line in tab order.
			this.GroupMortgage.TabIndex = 5;
			this.GroupMortgage.TabStop = false;
			this.GroupMortgage.Text = "Mortgage";
			
			// 
			// TextMortRate
			// 
			this.TextMortRate.Location = new Point(160, 44);
			// Same geometry as TextCreditRate: x=160, width 52, right edge at 212.
			this.TextMortRate.Name = "TextMortRate";
			this.TextMortRate.Size = new Size(52, 20);
			this.TextMortRate.TabIndex = 3;
			this.TextMortRate.Text = "";
			this.TextMortRate.TextAlign = HorizontalAlignment.Right;
			this.TextMortRate.Leave += new EventHandler( this.TextMortRate_Leave );
			this.TextMortRate.Enter += new EventHandler( this.TextMortRate_Enter );
			
			// 
			// LabelMortRate
			// 
			this.LabelMortRate.Location = new Point(8, 48);
			this.LabelMortRate.Name = "LabelMortRate";
			this.LabelMortRate.Size = new Size(116, 16);
			this.LabelMortRate.TabIndex = 2;
			this.LabelMortRate.Text = "Interest Rate";
			
			// 
			// PanelMortgage
			// 
			this.PanelMortgage.Controls.Add(this.LabelMortNote);
			// PushDataIn loads HomeMortPayment only while this panel is enabled. ReadResidence
			// writes HomeMortMode 3 and the payment only then, and checks the count.
			this.PanelMortgage.Controls.Add(this.LabelMortCount);
			this.PanelMortgage.Controls.Add(this.TextMortCount);
			this.PanelMortgage.Controls.Add(this.TextMortPayment);
			this.PanelMortgage.Controls.Add(this.LabelMortPayment);
			this.PanelMortgage.Location = new Point(8, 68);
			this.PanelMortgage.Name = "PanelMortgage";
			// The same 208 by 80 layout as PanelCredit: payment at 0, count at 24, note at 52.
			this.PanelMortgage.Size = new Size(208, 80);
			this.PanelMortgage.TabIndex = 4;
			
			// 
			// LabelMortNote
			// 
			this.LabelMortNote.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((Byte)(0)));
			// The note shares the credit note's font and wording. It explains the blank count that
			// makes ReadResidence throw "Enter valid mortgage parameters."
			this.LabelMortNote.Location = new Point(0, 52);
			this.LabelMortNote.Name = "LabelMortNote";
			this.LabelMortNote.Size = new Size(204, 28);
			this.LabelMortNote.TabIndex = 4;
			this.LabelMortNote.Text = "If Payments Remaining is blank, increase the Monthly Payment";
			
			// 
			// LabelMortCount
			// 
			this.LabelMortCount.Location = new Point(0, 28);
			this.LabelMortCount.Name = "LabelMortCount";
			this.LabelMortCount.Size = new Size(116, 16);
			this.LabelMortCount.TabIndex = 2;
			this.LabelMortCount.Text = "Payments Remaining";
			
			// 
			// TextMortCount
			// 
			this.TextMortCount.Location = new Point(172, 24);
			// As for the credit count, MaxLength limits typing only. The box is read-only, so its
			// text comes from code such as ResolveMortgageCount.
			this.TextMortCount.MaxLength = 3;
			this.TextMortCount.Name = "TextMortCount";
			// ReadResidence tests this box's Text.Length, so an empty string here blocks saving
			// unless mute is set.
			this.TextMortCount.ReadOnly = true;
			this.TextMortCount.Size = new Size(32, 20);
			this.TextMortCount.TabIndex = 3;
			this.TextMortCount.Text = "";
			this.TextMortCount.TextAlign = HorizontalAlignment.Right;
			
			// 
			// TextMortPayment
			// 
			this.TextMortPayment.Location = new Point(120, 0);
			// Payment at x=120 inside the panel at x=8 lines up with the balance box's left edge
			// at 128.
			this.TextMortPayment.Name = "TextMortPayment";
			this.TextMortPayment.Size = new Size(84, 20);
			this.TextMortPayment.TabIndex = 1;
			this.TextMortPayment.Text = "";
			this.TextMortPayment.TextAlign = HorizontalAlignment.Right;
			// PushDataIn sets this box and then calls ResolveMortgageCount, in that order.
			this.TextMortPayment.Leave += new EventHandler( this.TextMortPayment_Leave );
			this.TextMortPayment.Enter += new EventHandler( this.TextMortPayment_Enter );
			
			// 
			// LabelMortPayment
			// 
			this.LabelMortPayment.Location = new Point(0, 4);
			this.LabelMortPayment.Name = "LabelMortPayment";
			this.LabelMortPayment.Size = new Size(116, 16);
			this.LabelMortPayment.TabIndex = 0;
			this.LabelMortPayment.Text = "Monthly Payment";
			
			// 
			// TextMortBalance
			// 
			this.TextMortBalance.Location = new Point(128, 20);
			// Balance and rate are set in PushDataIn before ResolveMortgage, so the panel state
			// below reflects them.
			this.TextMortBalance.Name = "TextMortBalance";
			this.TextMortBalance.Size = new Size(84, 20);
			this.TextMortBalance.TabIndex = 1;
			this.TextMortBalance.Text = "";
			this.TextMortBalance.TextAlign = HorizontalAlignment.Right;
			this.TextMortBalance.Leave += new EventHandler( this.TextMortBalance_Leave );
			this.TextMortBalance.Enter += new EventHandler( this.TextMortBalance_Enter );
			
			// 
			// LabelMortBalance
			// 
			this.LabelMortBalance.Location = new Point(8, 24);
			// The label sits at y=24, four below the box's y of 20.
			this.LabelMortBalance.Name = "LabelMortBalance";
			this.LabelMortBalance.Size = new Size(116, 16);
			this.LabelMortBalance.TabIndex = 0;
			this.LabelMortBalance.Text = "Balance";
			
			// 
			// TextHomeValue
			// 
			this.TextHomeValue.Location = new Point(128, 36);
			// Value and rate of the home are read and written whether or not PanelHome is enabled.
			// Only cost and the loans are gated by it.
			this.TextHomeValue.Name = "TextHomeValue";
			this.TextHomeValue.Size = new Size(84, 20);
			this.TextHomeValue.TabIndex = 1;
			this.TextHomeValue.Text = "";
			this.TextHomeValue.TextAlign = HorizontalAlignment.Right;
			// PushDataIn calls ResolveHome after filling this box and the home rate, so these
			// values decide the PanelHome state on load.
			this.TextHomeValue.Leave += new EventHandler( this.TextHomeValue_Leave );
			this.TextHomeValue.Enter += new EventHandler( this.TextHomeValue_Enter );
			
			// 
			// LabelHomeValue
			// 
			this.LabelHomeValue.Location = new Point(8, 40);
			// The label's y of 40 is the box's 36 plus the usual 4-pixel drop.
			this.LabelHomeValue.Name = "LabelHomeValue";
			this.LabelHomeValue.Size = new Size(116, 16);
			this.LabelHomeValue.TabIndex = 0;
			this.LabelHomeValue.Text = "Current Value";
			
			// 
			// GroupAsset
			// 
			this.GroupAsset.Controls.Add(this.LabelHeadCost1);
			// Add order sets z-order, not tab order. Tab order follows TabIndex: headers 0 to 5,
			// then each check box and its panel in pairs from Saving (6, 7) down to Stock (16,
			// 17).
			this.GroupAsset.Controls.Add(this.LabelHeadRate1);
			this.GroupAsset.Controls.Add(this.LabelHeadValue1);
			this.GroupAsset.Controls.Add(this.PanelStock);
			this.GroupAsset.Controls.Add(this.CheckStock);
			this.GroupAsset.Controls.Add(this.PanelRoth);
			this.GroupAsset.Controls.Add(this.CheckRoth);
			this.GroupAsset.Controls.Add(this.PanelPlan);
			this.GroupAsset.Controls.Add(this.CheckPlan);
			this.GroupAsset.Controls.Add(this.PanelAnnuity);
			this.GroupAsset.Controls.Add(this.CheckAnnuity);
			this.GroupAsset.Controls.Add(this.PanelDeposit);
			this.GroupAsset.Controls.Add(this.CheckDeposit);
			this.GroupAsset.Controls.Add(this.PanelSaving);
			this.GroupAsset.Controls.Add(this.CheckSaving);
			this.GroupAsset.Controls.Add(this.LabelHeadCost0);
			this.GroupAsset.Controls.Add(this.LabelHeadRate0);
			this.GroupAsset.Controls.Add(this.LabelHeadValue0);
			this.GroupAsset.Location = new Point(8, 8);
			this.GroupAsset.Name = "GroupAsset";
			// Height 224 holds the last row, PanelStock, which starts at y=192 and ends at 216,
			// with 8 pixels to spare.
			this.GroupAsset.Size = new Size(704, 224);
			this.GroupAsset.TabIndex = 0;
			this.GroupAsset.TabStop = false;
			this.GroupAsset.Text = "Assets";
			
			// 
			// LabelHeadCost1
			// 
			this.LabelHeadCost1.Location = new Point(316, 32);
			// The headings form two rows of 16 pixels, at y=16 and y=32, over three columns.
			this.LabelHeadCost1.Name = "LableHeadCost1";
			this.LabelHeadCost1.Size = new Size(72, 16);
			this.LabelHeadCost1.TabIndex = 5;
			this.LabelHeadCost1.Text = "Basis";
			// Row 1 uses TopCenter while row 0 uses BottomCenter, so the two halves meet at y=32
			// and read as one two-line heading.
			this.LabelHeadCost1.TextAlign = ContentAlignment.TopCenter;
			
			// 
			// LabelHeadRate1
			// 
			this.LabelHeadRate1.Location = new Point(244, 32);
			// The Return column is centred at 244 + 36 = 280. The rate boxes, at 24 + 228 = 252
			// with width 52, are centred at 278.
			this.LabelHeadRate1.Name = "LabelHeadRate1";
			this.LabelHeadRate1.Size = new Size(72, 16);
			this.LabelHeadRate1.TabIndex = 3;
			this.LabelHeadRate1.Text = "Return";
			this.LabelHeadRate1.TextAlign = ContentAlignment.TopCenter;
			
			// 
			// LabelHeadValue1
			// 
			this.LabelHeadValue1.Location = new Point(172, 32);
			// The Value column is centred at 172 + 36 = 208. The value boxes, at 24 + 140 = 164
			// with width 84, are centred at 206.
			this.LabelHeadValue1.Name = "LabelHeadValue1";
			this.LabelHeadValue1.Size = new Size(72, 16);
			this.LabelHeadValue1.TabIndex = 1;
			this.LabelHeadValue1.Text = "Value";
			this.LabelHeadValue1.TextAlign = ContentAlignment.TopCenter;
			
			// 
			// PanelStock
			// 
			this.PanelStock.Controls.Add(this.TextStockCost);
			// Every box and button of the stock row lives in this panel. ReadAccount and
			// PushDataIn handle StockValue, StockRate, StockCost and outlay_stock only while it is
			// enabled.
			this.PanelStock.Controls.Add(this.TextStockRate);
			this.PanelStock.Controls.Add(this.TextStockValue);
			this.PanelStock.Controls.Add(this.PushStockOut);
			this.PanelStock.Controls.Add(this.PushStockIn);
			this.PanelStock.Controls.Add(this.LabelStock);
			this.PanelStock.Location = new Point(24, 192);
			// The asset rows are 28 pixels apart: Saving 52, Deposit 80, Annuity 108, Plan 136,
			// Roth 164, Stock 192.
			this.PanelStock.Name = "PanelStock";
			// Width 516 covers the Withdrawals button, which ends at 436 + 76 = 512, plus a
			// 4-pixel margin.
			this.PanelStock.Size = new Size(516, 24);
			// TabIndex 17 follows CheckStock's 16, so focus moves from the check box into its row.
			this.PanelStock.TabIndex = 17;
			
			// 
			// TextStockCost
			// 
			this.TextStockCost.Location = new Point(284, 0);
			// The cost box lands at 24 + 284 = 308 in the group, centred at 350, under the Cost
			// and Basis headings centred at 352.
			this.TextStockCost.Name = "TextStockCost";
			this.TextStockCost.Size = new Size(84, 20);
			// Cost boxes appear only in rows that store a Cost key: Annuity, Plan, Roth and Stock.
			this.TextStockCost.TabIndex = 3;
			this.TextStockCost.Text = "";
			this.TextStockCost.TextAlign = HorizontalAlignment.Right;
			this.TextStockCost.Leave += new EventHandler( this.TextStockCost_Leave );
			this.TextStockCost.Enter += new EventHandler( this.TextStockCost_Enter );
			
			// 
			// TextStockRate
			// 
			this.TextStockRate.Location = new Point(228, 0);
			// Loaded rates are capped at max_rate_asset by PushDataIn, and negative rates pass
			// through.
			this.TextStockRate.Name = "TextStockRate";
			this.TextStockRate.Size = new Size(52, 20);
			this.TextStockRate.TabIndex = 2;
			this.TextStockRate.Text = "";
			this.TextStockRate.TextAlign = HorizontalAlignment.Right;
			this.TextStockRate.Leave += new EventHandler( this.TextStockRate_Leave );
			this.TextStockRate.Enter += new EventHandler( this.TextStockRate_Enter );
			
			// 
			// TextStockValue
			// 
			this.TextStockValue.Location = new Point(140, 0);
			// TabIndex 1 makes the value the first stop in the row, after the label's 0.
			this.TextStockValue.Name = "TextStockValue";
			this.TextStockValue.Size = new Size(84, 20);
			this.TextStockValue.TabIndex = 1;
			this.TextStockValue.Text = "";
			this.TextStockValue.TextAlign = HorizontalAlignment.Right;
			this.TextStockValue.Leave += new EventHandler( this.TextStockValue_Leave );
			this.TextStockValue.Enter += new EventHandler( this.TextStockValue_Enter );
			
			// 
			// PushStockOut
			// 
			this.PushStockOut.Location = new Point(436, 0);
			// Withdrawals is tab stop 5 and Deposits is 4, so deposits come first even though both
			// buttons sit to the right of the boxes.
			this.PushStockOut.Name = "PushStockOut";
			this.PushStockOut.Size = new Size(76, 24);
			this.PushStockOut.TabIndex = 5;
			this.PushStockOut.Text = "Withdrawals";
			// The Deposits and Withdrawals buttons of each row get separate Click handlers, named
			// after the row.
			this.PushStockOut.Click += new EventHandler( this.PushStockOut_Click );
			
			// 
			// PushStockIn
			// 
			this.PushStockIn.Location = new Point(372, 0);
			this.PushStockIn.Name = "PushStockIn";
			this.PushStockIn.Size = new Size(60, 24);
			this.PushStockIn.TabIndex = 4;
			this.PushStockIn.Text = "Deposits";
			this.PushStockIn.Click += new EventHandler( this.PushStockIn_Click );
			
			// 
			// LabelStock
			// 
			this.LabelStock.Location = new Point(4, 4);
			// The row label is at y=4 so it lines up with the 20-pixel boxes at y=0.
			this.LabelStock.Name = "LabelStock";
			this.LabelStock.Size = new Size(132, 16);
			this.LabelStock.TabIndex = 0;
			this.LabelStock.Text = "Stocks, Investments";
			
			// 
			// CheckStock
			// 
			this.CheckStock.Location = new Point(8, 196);
			// The check box sits outside PanelStock at x=8, so it stays usable while the panel is
			// disabled. Its y of 196 is the panel's 192 plus 4.
			this.CheckStock.Name = "CheckStock";
			this.CheckStock.Size = new Size(16, 16);
			this.CheckStock.TabIndex = 16;
			// PushDataIn sets Checked and then calls ResolveHasStock itself before testing
			// PanelStock.Enabled.
			this.CheckStock.CheckedChanged += new EventHandler( this.CheckStock_CheckedChanged );
			
			// 
			// PanelRoth
			// 
			this.PanelRoth.Controls.Add(this.TextRothCost);
			// The Roth row has the same six controls and offsets as the stock row, one step
			// higher.
			this.PanelRoth.Controls.Add(this.TextRothRate);
			this.PanelRoth.Controls.Add(this.TextRothValue);
			this.PanelRoth.Controls.Add(this.PushRothOut);
			this.PanelRoth.Controls.Add(this.PushRothIn);
			this.PanelRoth.Controls.Add(this.LabelRoth);
			// y=164 is one 28-pixel step above the stock row at 192.
			this.PanelRoth.Location = new Point(24, 164);
			this.PanelRoth.Name = "PanelRoth";
			this.PanelRoth.Size = new Size(516, 24);
			this.PanelRoth.TabIndex = 15;
			
			// 
			// TextRothCost
			// 
			this.TextRothCost.Location = new Point(284, 0);
			this.TextRothCost.Name = "TextRothCost";
			this.TextRothCost.Size = new Size(84, 20);
			this.TextRothCost.TabIndex = 3;
			this.TextRothCost.Text = "";
			this.TextRothCost.TextAlign = HorizontalAlignment.Right;
			this.TextRothCost.Leave += new EventHandler( this.TextRothCost_Leave );
			this.TextRothCost.Enter += new EventHandler( this.TextRothCost_Enter );
			
			// 
			// TextRothRate
			// 
			this.TextRothRate.Location = new Point(228, 0);
			this.TextRothRate.Name = "TextRothRate";
			this.TextRothRate.Size = new Size(52, 20);
			this.TextRothRate.TabIndex = 2;
			this.TextRothRate.Text = "";
			this.TextRothRate.TextAlign = HorizontalAlignment.Right;
			this.TextRothRate.Leave += new EventHandler( this.TextRothRate_Leave );
			this.TextRothRate.Enter += new EventHandler( this.TextRothRate_Enter );
			
			// 
			// TextRothValue
			// 
			this.TextRothValue.Location = new Point(140, 0);
			this.TextRothValue.Name = "TextRothValue";
			this.TextRothValue.Size = new Size(84, 20);
			this.TextRothValue.TabIndex = 1;
			this.TextRothValue.Text = "";
			this.TextRothValue.TextAlign = HorizontalAlignment.Right;
			this.TextRothValue.Leave += new EventHandler( this.TextRothValue_Leave );
			this.TextRothValue.Enter += new EventHandler( this.TextRothValue_Enter );
			
			// 
			// PushRothOut
			// 
			this.PushRothOut.Location = new Point(436, 0);
			this.PushRothOut.Name = "PushRothOut";
			this.PushRothOut.Size = new Size(76, 24);
			this.PushRothOut.TabIndex = 5;
			this.PushRothOut.Text = "Withdrawals";
			this.PushRothOut.Click += new EventHandler( this.PushRothOut_Click );
			
			// 
			// PushRothIn
			// 
			this.PushRothIn.Location = new Point(372, 0);
			this.PushRothIn.Name = "PushRothIn";
			this.PushRothIn.Size = new Size(60, 24);
			this.PushRothIn.TabIndex = 4;
			this.PushRothIn.Text = "Deposits";
			this.PushRothIn.Click += new EventHandler( this.PushRothIn_Click );
			
			// 
			// LabelRoth
			// 
			this.LabelRoth.Location = new Point(4, 4);
			this.LabelRoth.Name = "LabelRoth";
			this.LabelRoth.Size = new Size(132, 16);
			this.LabelRoth.TabIndex = 0;
			// This row's caption is fixed here. The Roth conversion grid and its edit button are
			// set up outside this method.
			this.LabelRoth.Text = "Roth IRA";
			
			// 
			// CheckRoth
			// 
			this.CheckRoth.Location = new Point(8, 168);
			// y=168 is PanelRoth's 164 plus 4, matching the offset of every row's check box.
			this.CheckRoth.Name = "CheckRoth";
			this.CheckRoth.Size = new Size(16, 16);
			this.CheckRoth.TabIndex = 14;
			this.CheckRoth.CheckedChanged += new EventHandler( this.CheckRoth_CheckedChanged );
			
			// 
			// PanelPlan
			// 
			this.PanelPlan.Controls.Add(this.PushPlanFind);
			// Besides the usual boxes, this panel holds the Find button and the reinvest check
			// box, so PlanReinvest is loaded and saved only while PanelPlan is enabled.
			this.PanelPlan.Controls.Add(this.CheckPlanReinvest);
			this.PanelPlan.Controls.Add(this.TextPlanCost);
			this.PanelPlan.Controls.Add(this.TextPlanRate);
			this.PanelPlan.Controls.Add(this.TextPlanValue);
			this.PanelPlan.Controls.Add(this.PushPlanOut);
			this.PanelPlan.Controls.Add(this.PushPlanIn);
			this.PanelPlan.Controls.Add(this.LabelPlan);
			this.PanelPlan.Location = new Point(24, 136);
			this.PanelPlan.Name = "PanelPlan";
			// Width 676 reaches the end of the reinvest check box (580 + 96). It is wider than the
			// 516 used by the other rows.
			this.PanelPlan.Size = new Size(676, 24);
			// TabIndex 13 follows CheckPlan's 12.
			this.PanelPlan.TabIndex = 13;
			
			// 
			// PushPlanFind
			// 
			this.PushPlanFind.Location = new Point(516, 0);
			// Find is tab stop 6, after Withdrawals (5) and before Reinvest (7).
			this.PushPlanFind.Name = "PushPlanFind";
			this.PushPlanFind.Size = new Size(60, 24);
			this.PushPlanFind.TabIndex = 6;
			this.PushPlanFind.Tag = "";
			this.PushPlanFind.Text = "Find";
			this.PushPlanFind.Click += new EventHandler( this.PushPlanFind_Click );
			
			// 
			// CheckPlanReinvest
			// 
			this.CheckPlanReinvest.Location = new Point(580, 4);
			// This check box sits inside the panel, unlike the row check boxes, so disabling the
			// plan row also disables it.
			this.CheckPlanReinvest.Name = "CheckPlanReinvest";
			this.CheckPlanReinvest.Size = new Size(96, 16);
			this.CheckPlanReinvest.TabIndex = 7;
			this.CheckPlanReinvest.Text = "Reinvest RMD";
			// Its CheckedChanged handler runs both on user clicks and when PushDataIn sets Checked
			// from PlanReinvest.
			this.CheckPlanReinvest.CheckedChanged += new EventHandler( this.CheckPlanReinvest_CheckedChanged );
			
			// 
			// TextPlanCost
			// 
			this.TextPlanCost.Location = new Point(284, 0);
			// Same 284 offset and 84 width as the other cost boxes.
			this.TextPlanCost.Name = "TextPlanCost";
			this.TextPlanCost.Size = new Size(84, 20);
			this.TextPlanCost.TabIndex = 3;
			this.TextPlanCost.Text = "";
			this.TextPlanCost.TextAlign = HorizontalAlignment.Right;
			this.TextPlanCost.Leave += new EventHandler( this.TextPlanCost_Leave );
			this.TextPlanCost.Enter += new EventHandler( this.TextPlanCost_Enter );
			
			// 
			// TextPlanRate
			// 
			this.TextPlanRate.Location = new Point(228, 0);
			// The rate box keeps the shared 228 offset and 52 width.
			this.TextPlanRate.Name = "TextPlanRate";
			this.TextPlanRate.Size = new Size(52, 20);
			this.TextPlanRate.TabIndex = 2;
			this.TextPlanRate.Text = "";
			this.TextPlanRate.TextAlign = HorizontalAlignment.Right;
			this.TextPlanRate.Leave += new EventHandler( this.TextPlanRate_Leave );
			this.TextPlanRate.Enter += new EventHandler( this.TextPlanRate_Enter );
			
			// 
			// TextPlanValue
			// 
			this.TextPlanValue.Location = new Point(140, 0);
			// The value box keeps the shared 140 offset.
			this.TextPlanValue.Name = "TextPlanValue";
			this.TextPlanValue.Size = new Size(84, 20);
			this.TextPlanValue.TabIndex = 1;
			this.TextPlanValue.Text = "";
			this.TextPlanValue.TextAlign = HorizontalAlignment.Right;
			this.TextPlanValue.Leave += new EventHandler( this.TextPlanValue_Leave );
			this.TextPlanValue.Enter += new EventHandler( this.TextPlanValue_Enter );
			
			// 
			// PushPlanOut
			// 
			this.PushPlanOut.Location = new Point(436, 0);
			// Same button positions as the other rows, so the Deposits and Withdrawals columns
			// line up down the group.
			this.PushPlanOut.Name = "PushPlanOut";
			this.PushPlanOut.Size = new Size(76, 24);
			this.PushPlanOut.TabIndex = 5;
			this.PushPlanOut.Text = "Withdrawals";
			this.PushPlanOut.Click += new EventHandler( this.PushPlanOut_Click );
			
			// 
			// PushPlanIn
			// 
			this.PushPlanIn.Location = new Point(372, 0);
			this.PushPlanIn.Name = "PushPlanIn";
			this.PushPlanIn.Size = new Size(60, 24);
			this.PushPlanIn.TabIndex = 4;
			this.PushPlanIn.Text = "Deposits";
			this.PushPlanIn.Click += new EventHandler( this.PushPlanIn_Click );
			
			// 
			// LabelPlan
			// 
			this.LabelPlan.Location = new Point(4, 4);
			this.LabelPlan.Name = "LabelPlan";
			this.LabelPlan.Size = new Size(132, 16);
			this.LabelPlan.TabIndex = 0;
			this.LabelPlan.Text = "IRA, 401(k), 403(b) Plans";
			
			// 
			// CheckPlan
			// 
			this.CheckPlan.Location = new Point(8, 140);
			// y=140 is PanelPlan's 136 plus 4.
			this.CheckPlan.Name = "CheckPlan";
			this.CheckPlan.Size = new Size(16, 16);
			this.CheckPlan.TabIndex = 12;
			this.CheckPlan.CheckedChanged += new EventHandler( this.CheckPlan_CheckedChanged );
			
			// 
			// PanelAnnuity
			// 
			this.PanelAnnuity.Controls.Add(this.TextAnnuityCost);
			// Same layout as the stock row, at the third row position.
			this.PanelAnnuity.Controls.Add(this.TextAnnuityRate);
			this.PanelAnnuity.Controls.Add(this.TextAnnuityValue);
			this.PanelAnnuity.Controls.Add(this.PushAnnuityOut);
			this.PanelAnnuity.Controls.Add(this.PushAnnuityIn);
			this.PanelAnnuity.Controls.Add(this.LabelAnnuity);
			// y=108 places this row between Deposit (80) and Plan (136).
			this.PanelAnnuity.Location = new Point(24, 108);
			this.PanelAnnuity.Name = "PanelAnnuity";
			this.PanelAnnuity.Size = new Size(516, 24);
			this.PanelAnnuity.TabIndex = 11;
			
			// 
			// TextAnnuityCost
			// 
			this.TextAnnuityCost.Location = new Point(284, 0);
			// The annuity row stores AnnuityCost, so it carries a cost box.
			this.TextAnnuityCost.Name = "TextAnnuityCost";
			this.TextAnnuityCost.Size = new Size(84, 20);
			this.TextAnnuityCost.TabIndex = 3;
			this.TextAnnuityCost.Text = "";
			this.TextAnnuityCost.TextAlign = HorizontalAlignment.Right;
			this.TextAnnuityCost.Leave += new EventHandler( this.TextAnnuityCost_Leave );
			this.TextAnnuityCost.Enter += new EventHandler( this.TextAnnuityCost_Enter );
			
			// 
			// TextAnnuityRate
			// 
			this.TextAnnuityRate.Location = new Point(228, 0);
			this.TextAnnuityRate.Name = "TextAnnuityRate";
			this.TextAnnuityRate.Size = new Size(52, 20);
			this.TextAnnuityRate.TabIndex = 2;
			this.TextAnnuityRate.Text = "";
			this.TextAnnuityRate.TextAlign = HorizontalAlignment.Right;
			this.TextAnnuityRate.Leave += new EventHandler( this.TextAnnuityRate_Leave );
			this.TextAnnuityRate.Enter += new EventHandler( this.TextAnnuityRate_Enter );
			
			// 
			// TextAnnuityValue
			// 
			this.TextAnnuityValue.Location = new Point(140, 0);
			this.TextAnnuityValue.Name = "TextAnnuityValue";
			this.TextAnnuityValue.Size = new Size(84, 20);
			this.TextAnnuityValue.TabIndex = 1;
			this.TextAnnuityValue.Text = "";
			this.TextAnnuityValue.TextAlign = HorizontalAlignment.Right;
			this.TextAnnuityValue.Leave += new EventHandler( this.TextAnnuityValue_Leave );
			this.TextAnnuityValue.Enter += new EventHandler( this.TextAnnuityValue_Enter );
			
			// 
			// PushAnnuityOut
			// 
			this.PushAnnuityOut.Location = new Point(436, 0);
			this.PushAnnuityOut.Name = "PushAnnuityOut";
			this.PushAnnuityOut.Size = new Size(76, 24);
			this.PushAnnuityOut.TabIndex = 5;
			this.PushAnnuityOut.Text = "Withdrawals";
			this.PushAnnuityOut.Click += new EventHandler( this.PushAnnuityOut_Click );
			
			// 
			// PushAnnuityIn
			// 
			this.PushAnnuityIn.Location = new Point(372, 0);
			this.PushAnnuityIn.Name = "PushAnnuityIn";
			this.PushAnnuityIn.Size = new Size(60, 24);
			this.PushAnnuityIn.TabIndex = 4;
			this.PushAnnuityIn.Text = "Deposits";
			this.PushAnnuityIn.Click += new EventHandler( this.PushAnnuityIn_Click );
			
			// 
			// LabelAnnuity
			// 
			this.LabelAnnuity.Location = new Point(4, 4);
			this.LabelAnnuity.Name = "LabelAnnuity";
			this.LabelAnnuity.Size = new Size(132, 16);
			this.LabelAnnuity.TabIndex = 0;
			this.LabelAnnuity.Text = "Non-Qualified Annuities";
			
			// 
			// CheckAnnuity
			// 
			this.CheckAnnuity.Location = new Point(8, 112);
			// The check box sits four pixels below its panel's top edge at 108.
			this.CheckAnnuity.Name = "CheckAnnuity";
			this.CheckAnnuity.Size = new Size(16, 16);
			this.CheckAnnuity.TabIndex = 10;
			this.CheckAnnuity.CheckedChanged += new EventHandler( this.CheckAnnuity_CheckedChanged );
			
			// 
			// PanelDeposit
			// 
			this.PanelDeposit.Controls.Add(this.TextDepositRate);
			// This panel has no cost box. ReadAccount stores only DepositValue and DepositRate for
			// this row, and the panel's tab indices skip 3.
			this.PanelDeposit.Controls.Add(this.TextDepositValue);
			this.PanelDeposit.Controls.Add(this.PushDepositOut);
			this.PanelDeposit.Controls.Add(this.PushDepositIn);
			this.PanelDeposit.Controls.Add(this.LabelDeposit);
			// y=80 is the second row position.
			this.PanelDeposit.Location = new Point(24, 80);
			this.PanelDeposit.Name = "PanelDeposit";
			this.PanelDeposit.Size = new Size(516, 24);
			this.PanelDeposit.TabIndex = 9;
			
			// 
			// TextDepositRate
			// 
			this.TextDepositRate.Location = new Point(228, 0);
			// Rate at 228 with width 52, matching the other rows.
			this.TextDepositRate.Name = "TextDepositRate";
			this.TextDepositRate.Size = new Size(52, 20);
			this.TextDepositRate.TabIndex = 2;
			this.TextDepositRate.Text = "";
			this.TextDepositRate.TextAlign = HorizontalAlignment.Right;
			this.TextDepositRate.Leave += new EventHandler( this.TextDepositRate_Leave );
			this.TextDepositRate.Enter += new EventHandler( this.TextDepositRate_Enter );
			
			// 
			// TextDepositValue
			// 
			this.TextDepositValue.Location = new Point(140, 0);
			// Value at 140 with width 84, matching the other rows.
			this.TextDepositValue.Name = "TextDepositValue";
			this.TextDepositValue.Size = new Size(84, 20);
			this.TextDepositValue.TabIndex = 1;
			this.TextDepositValue.Text = "";
			this.TextDepositValue.TextAlign = HorizontalAlignment.Right;
			this.TextDepositValue.Leave += new EventHandler( this.TextDepositValue_Leave );
			this.TextDepositValue.Enter += new EventHandler( this.TextDepositValue_Enter );
			
			// 
			// PushDepositOut
			// 
			this.PushDepositOut.Location = new Point(436, 0);
			this.PushDepositOut.Name = "PushDepositOut";
			this.PushDepositOut.Size = new Size(76, 24);
			this.PushDepositOut.TabIndex = 5;
			this.PushDepositOut.Text = "Withdrawals";
			this.PushDepositOut.Click += new EventHandler( this.PushDepositOut_Click );
			
			// 
			// PushDepositIn
			// 
			this.PushDepositIn.Location = new Point(372, 0);
			this.PushDepositIn.Name = "PushDepositIn";
			this.PushDepositIn.Size = new Size(60, 24);
			this.PushDepositIn.TabIndex = 4;
			this.PushDepositIn.Text = "Deposits";
			this.PushDepositIn.Click += new EventHandler( this.PushDepositIn_Click );
			
			// 
			// LabelDeposit
			// 
			this.LabelDeposit.Location = new Point(4, 4);
			this.LabelDeposit.Name = "LabelDeposit";
			this.LabelDeposit.Size = new Size(132, 16);
			this.LabelDeposit.TabIndex = 0;
			this.LabelDeposit.Text = "CD, Bonds";
			
			// 
			// CheckDeposit
			// 
			this.CheckDeposit.Location = new Point(8, 84);
			// y=84 is PanelDeposit's 80 plus 4.
			this.CheckDeposit.Name = "CheckDeposit";
			this.CheckDeposit.Size = new Size(16, 16);
			this.CheckDeposit.TabIndex = 8;
			this.CheckDeposit.CheckedChanged += new EventHandler( this.CheckDeposit_CheckedChanged );
			
			// 
			// PanelSaving
			// 
			this.PanelSaving.Controls.Add(this.TextSavingRate);
			// Like the deposit row, the savings row has no cost box. ReadAccount stores only
			// SavingValue and SavingRate.
			this.PanelSaving.Controls.Add(this.TextSavingValue);
			this.PanelSaving.Controls.Add(this.PushSavingOut);
			this.PanelSaving.Controls.Add(this.PushSavingIn);
			this.PanelSaving.Controls.Add(this.LabelSaving);
			// y=52 places the first row just below the heading rows, which end at 48.
			this.PanelSaving.Location = new Point(24, 52);
			this.PanelSaving.Name = "PanelSaving";
			this.PanelSaving.Size = new Size(516, 24);
			this.PanelSaving.TabIndex = 7;
			
			// 
			// TextSavingRate
			// 
			this.TextSavingRate.Location = new Point(228, 0);
			// TabIndex 2 follows the value box's 1. Stop 3 is unused because there is no cost box.
			this.TextSavingRate.Name = "TextSavingRate";
			this.TextSavingRate.Size = new Size(52, 20);
			this.TextSavingRate.TabIndex = 2;
			this.TextSavingRate.Text = "";
			this.TextSavingRate.TextAlign = HorizontalAlignment.Right;
			this.TextSavingRate.Leave += new EventHandler( this.TextSavingRate_Leave );
			this.TextSavingRate.Enter += new EventHandler( this.TextSavingRate_Enter );
			
			// 
			// TextSavingValue
			// 
			this.TextSavingValue.Location = new Point(140, 0);
			this.TextSavingValue.Name = "TextSavingValue";
			this.TextSavingValue.Size = new Size(84, 20);
			this.TextSavingValue.TabIndex = 1;
			this.TextSavingValue.Text = "";
			this.TextSavingValue.TextAlign = HorizontalAlignment.Right;
			this.TextSavingValue.Leave += new EventHandler( this.TextSavingValue_Leave );
			this.TextSavingValue.Enter += new EventHandler( this.TextSavingValue_Enter );
			
			// 
			// PushSavingOut
			// 
			this.PushSavingOut.Location = new Point(436, 0);
			this.PushSavingOut.Name = "PushSavingOut";
			this.PushSavingOut.Size = new Size(76, 24);
			this.PushSavingOut.TabIndex = 5;
			this.PushSavingOut.Text = "Withdrawals";
			this.PushSavingOut.Click += new EventHandler( this.PushSavingOut_Click );
			
			// 
			// PushSavingIn
			// 
			this.PushSavingIn.Location = new Point(372, 0);
			this.PushSavingIn.Name = "PushSavingIn";
			this.PushSavingIn.Size = new Size(60, 24);
			this.PushSavingIn.TabIndex = 4;
			this.PushSavingIn.Text = "Deposits";
			this.PushSavingIn.Click += new EventHandler( this.PushSavingIn_Click );
			
			// 
			// LabelSaving
			// 
			this.LabelSaving.Location = new Point(4, 4);
			this.LabelSaving.Name = "LabelSaving";
			this.LabelSaving.Size = new Size(132, 16);
			this.LabelSaving.TabIndex = 0;
			this.LabelSaving.Text = "Savings, Money Markets";
			
			// 
			// CheckSaving
			// 
			this.CheckSaving.Location = new Point(8, 56);
			// y=56 is PanelSaving's 52 plus 4. TabIndex 6 comes right after the six headings.
			this.CheckSaving.Name = "CheckSaving";
			this.CheckSaving.Size = new Size(16, 16);
			this.CheckSaving.TabIndex = 6;
			this.CheckSaving.CheckedChanged += new EventHandler( this.CheckSaving_CheckedChanged );
			
			// 
			// LabelHeadCost0
			// 
			this.LabelHeadCost0.Location = new Point(316, 16);
			// Row 0 of the headings is anchored to the bottom of its 16 pixels so that it sits
			// just above row 1.
			this.LabelHeadCost0.Name = "LabelHeadCost0";
			this.LabelHeadCost0.Size = new Size(72, 16);
			this.LabelHeadCost0.TabIndex = 4;
			this.LabelHeadCost0.Text = "Cost";
			this.LabelHeadCost0.TextAlign = ContentAlignment.BottomCenter;
			
			// 
			// LabelHeadRate0
			// 
			this.LabelHeadRate0.Location = new Point(244, 16);
			// The rate heading shares its 244 x-position with LabelHeadRate1 below it.
			this.LabelHeadRate0.Name = "LabelHeadRate0";
			this.LabelHeadRate0.Size = new Size(72, 16);
			this.LabelHeadRate0.TabIndex = 2;
			this.LabelHeadRate0.Text = "Rate of";
			this.LabelHeadRate0.TextAlign = ContentAlignment.BottomCenter;
			
			// 
			// LabelHeadValue0
			// 
			this.LabelHeadValue0.Location = new Point(172, 16);
			// The value heading shares its 172 x-position with LabelHeadValue1.
			this.LabelHeadValue0.Name = "LabelHeadValue0";
			this.LabelHeadValue0.Size = new Size(72, 16);
			this.LabelHeadValue0.TabIndex = 0;
			this.LabelHeadValue0.Text = "Account";
			this.LabelHeadValue0.TextAlign = ContentAlignment.BottomCenter;
			
			// 
			// PageIncome
			// 
			this.PageIncome.Controls.Add(this.GroupFuture);
			// The page holds GroupSpouseIncome. PushDataIn and ReadIncome handle every spouse
			// income row only while that group is enabled.
			this.PageIncome.Controls.Add(this.GroupTax);
			this.PageIncome.Controls.Add(this.GroupSpouseIncome);
			this.PageIncome.Controls.Add(this.GroupClientIncome);
			this.PageIncome.Location = new Point(4, 22);
			this.PageIncome.Name = "PageIncome";
			// 716 by 633 gives the room for the client income, spouse income, tax and future
			// groups placed on this page.
			this.PageIncome.Size = new Size(716, 633);
			this.PageIncome.TabIndex = 8;
			this.PageIncome.Text = "Income";
			
			// 
			// GroupFuture
			// 
			this.GroupFuture.Controls.Add(this.CheckTaxProposedSurcharge);
			// This group holds the inflation and bracket change settings plus two option check
			// boxes, each wired to its own handler.
			this.GroupFuture.Controls.Add(this.CheckTaxProposedLimit);
			this.GroupFuture.Controls.Add(this.DropTaxBumpYear);
			this.GroupFuture.Controls.Add(this.LabelTaxBump);
			this.GroupFuture.Controls.Add(this.TextTaxBumpRate);
			this.GroupFuture.Controls.Add(this.LabelTaxInflation);
			this.GroupFuture.Controls.Add(this.TextTaxInflation);
			// y=280 places the group below GroupTax, which spans 180 to 272, leaving an 8-pixel
			// gap.
			this.GroupFuture.Location = new Point(12, 280);
			this.GroupFuture.Name = "GroupFuture";
			this.GroupFuture.Size = new Size(340, 120);
			this.GroupFuture.TabIndex = 3;
			this.GroupFuture.TabStop = false;
			this.GroupFuture.Text = "Assumed Future Tax Law Changes";
			
			// 
			// CheckTaxProposedSurcharge
			// 
			this.CheckTaxProposedSurcharge.Location = new Point(12, 96);
			// The two option check boxes are 20 pixels apart, at y=76 and y=96, within the group's
			// height of 120.
			this.CheckTaxProposedSurcharge.Name = "CheckTaxProposedSurcharge";
			this.CheckTaxProposedSurcharge.Size = new Size(320, 16);
			this.CheckTaxProposedSurcharge.TabIndex = 6;
			this.CheckTaxProposedSurcharge.Text = "Proposed Health Care Surcharge";
			// The check boxes fire CheckedChanged whenever Checked changes, whether from a click
			// or from code.
			this.CheckTaxProposedSurcharge.CheckedChanged += new EventHandler( this.CheckTaxProposedSurcharge_CheckedChanged );
			
			// 
			// CheckTaxProposedLimit
			// 
			this.CheckTaxProposedLimit.Location = new Point(12, 76);
			// Width 320 lets the caption run almost the full 340-pixel group.
			this.CheckTaxProposedLimit.Name = "CheckTaxProposedLimit";
			this.CheckTaxProposedLimit.Size = new Size(320, 16);
			this.CheckTaxProposedLimit.TabIndex = 5;
			this.CheckTaxProposedLimit.Text = "Proposed 28% Limit on Itemized Deductions";
			this.CheckTaxProposedLimit.CheckedChanged += new EventHandler( this.CheckTaxProposedLimit_CheckedChanged );
			
			// 
			// DropTaxBumpYear
			// 
			this.DropTaxBumpYear.DropDownStyle = ComboBoxStyle.DropDownList;
			// DropDownList lets the user pick only from the list, with no typed text. PushDataIn
			// selects the stored TaxBumpYear through DropFind.
			this.DropTaxBumpYear.Location = new Point(272, 48);
			this.DropTaxBumpYear.Name = "DropTaxBumpYear";
			this.DropTaxBumpYear.Size = new Size(60, 21);
			this.DropTaxBumpYear.TabIndex = 4;
			// SelectedIndexChanged also fires when code changes the selection, as DropFind may
			// during loading.
			this.DropTaxBumpYear.SelectedIndexChanged += new EventHandler( this.DropTaxBumpYear_SelectedIndexChanged );
			
			// 
			// LabelTaxBump
			// 
			this.LabelTaxBump.Location = new Point(28, 52);
			// The label spans 28 to 212, ending just before the rate box at 216.
			this.LabelTaxBump.Name = "LabelTaxBump";
			this.LabelTaxBump.Size = new Size(184, 16);
			this.LabelTaxBump.TabIndex = 2;
			this.LabelTaxBump.Text = "Tax Bracket Percentage Change";
			
			// 
			// TextTaxBumpRate
			// 
			this.TextTaxBumpRate.Location = new Point(216, 48);
			// On load, PushDataIn clamps TaxBumpRate to -15..15 percent. For example, a stored 20
			// shows as 15.00.
			this.TextTaxBumpRate.Name = "TextTaxBumpRate";
			this.TextTaxBumpRate.Size = new Size(52, 20);
			this.TextTaxBumpRate.TabIndex = 3;
			this.TextTaxBumpRate.Text = "";
			this.TextTaxBumpRate.TextAlign = HorizontalAlignment.Right;
			this.TextTaxBumpRate.Leave += new EventHandler( this.TextTaxBumpRate_Leave );
			this.TextTaxBumpRate.Enter += new EventHandler( this.TextTaxBumpRate_Enter );
			
			// 
			// LabelTaxInflation
			// 
			this.LabelTaxInflation.Location = new Point(28, 28);
			// The label shares the x and width of LabelTaxBump, so the two settings form a column.
			this.LabelTaxInflation.Name = "LabelTaxInflation";
			this.LabelTaxInflation.Size = new Size(184, 16);
			this.LabelTaxInflation.TabIndex = 0;
			this.LabelTaxInflation.Text = "Tax Bracket Inflation Adjustment";
			
			// 
			// TextTaxInflation
			// 
			this.TextTaxInflation.Location = new Point(216, 24);
			// On load, PushDataIn clamps TaxInflation to -10..10 percent. For example, a stored
			// -12 shows as -10.00.
			this.TextTaxInflation.Name = "TextTaxInflation";
			this.TextTaxInflation.Size = new Size(52, 20);
			this.TextTaxInflation.TabIndex = 1;
			this.TextTaxInflation.Text = "";
			this.TextTaxInflation.TextAlign = HorizontalAlignment.Right;
			this.TextTaxInflation.Leave += new EventHandler( this.TextTaxInflation_Leave );
			this.TextTaxInflation.Enter += new EventHandler( this.TextTaxInflation_Enter );
			
			// 
			// GroupTax
			// 
			this.GroupTax.Controls.Add(this.PanelTaxDeduct);
			// The group holds the filing status drop-down and the deduction check box with its
			// panel. PushDataIn clamps the stored TaxStatus index into the drop-down's range.
			this.GroupTax.Controls.Add(this.CheckTaxDeduct);
			this.GroupTax.Controls.Add(this.DropTaxStatus);
			this.GroupTax.Controls.Add(this.LabelTaxStatus);
			// y=180 places the group above GroupFuture, and it shares the same 340-pixel width.
			this.GroupTax.Location = new Point(12, 180);
			this.GroupTax.Name = "GroupTax";
			this.GroupTax.Size = new Size(340, 92);
			this.GroupTax.TabIndex = 2;
			this.GroupTax.TabStop = false;
			this.GroupTax.Text = "Tax Assumptions";
			
			// 
			// PanelTaxDeduct
			// 
			this.PanelTaxDeduct.Controls.Add(this.LabelTaxDeductNote);
			// PushDataIn loads TaxDeduct into this panel's box only after ResolveCanDeduct leaves
			// the panel enabled.
			this.PanelTaxDeduct.Controls.Add(this.TextTaxDeduct);
			this.PanelTaxDeduct.Controls.Add(this.LabelTaxDeduct);
			// The panel starts at x=24, clear of CheckTaxDeduct, which stays outside it like the
			// asset row check boxes.
			this.PanelTaxDeduct.Location = new Point(24, 52);
			this.PanelTaxDeduct.Name = "PanelTaxDeduct";
			this.PanelTaxDeduct.Size = new Size(308, 36);
			this.PanelTaxDeduct.TabIndex = 3;
			
			// 
			// LabelTaxDeductNote
			// 
			this.LabelTaxDeductNote.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			// The 6.75-point font fits the note into a 12-pixel-high label under the deduction
			// caption.
			this.LabelTaxDeductNote.Location = new Point(4, 20);
			this.LabelTaxDeductNote.Name = "LabelTaxDeductNote";
			this.LabelTaxDeductNote.Size = new Size(140, 12);
			this.LabelTaxDeductNote.TabIndex = 1;
			this.LabelTaxDeductNote.Text = "(Excluding mortgage interest)";
			
			// 
			// TextTaxDeduct
			// 
			this.TextTaxDeduct.Location = new Point(220, 0);
			// The box at 220 inside the panel lands at 244 in the group and ends at 328, within
			// the 340 width. PushDataIn fills it as whole dollars.
			this.TextTaxDeduct.Name = "TextTaxDeduct";
			this.TextTaxDeduct.Size = new Size(84, 20);
			this.TextTaxDeduct.TabIndex = 2;
			this.TextTaxDeduct.Text = "";
			this.TextTaxDeduct.TextAlign = HorizontalAlignment.Right;
		}
	}
}
