/*
 * Event handlers for the RothForm partial class cover the tax and asset inputs, the asset
 * checkboxes, the conversion grid with its add, edit and delete buttons, and the graph view
 * controls. The numeric text boxes work in pairs of handlers. On Enter, the formatted text is
 * saved in Tag and replaced by the bare decimal for editing. On Leave, the value is clamped where
 * a limit applies, reformatted as dollars or percent, and compared with Tag, and a change triggers
 * NoValue, sometimes after a Resolve step. Conversion packets in list_convert are edited through
 * FormConversion dialogs, then synced, sorted, refilled into GridConvert and recalculated with
 * DoRothShow.
 */
#region You figure it out 

using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using Library;

#endregion

namespace RothForm
{
  public partial class RothForm : BaseForm
  {
    #region Events

    /// <summary>
    /// Tag holds the formatted text as it was before editing, so the Leave handler can tell whether
    /// anything changed. The box then shows the plain number from GetDecimal, which is easier to
    /// edit than the formatted form.
    /// </summary>
    private void TextTaxInflation_Enter(object sender, EventArgs e)
      {
      TextTaxInflation.Tag = TextTaxInflation.Text;
      TextTaxInflation.Text = TextForm.GetDecimal(TextTaxInflation.Text).ToString();
      }

    private void TextTaxInflation_Leave(object sender, EventArgs e)
      {
      // The value is clamped to the range -10 to 10 before SetPercent formats it with 2 decimals.
      // For example, typing 12.5 gives Min(10, 12.5) = 10 and then Max(-10, 10) = 10, so 10 is
      // what gets formatted. Typing -14 gives Min(10, -14) = -14 and then Max(-10, -14) = -10.
      TextTaxInflation.Text = TextForm.SetPercent(Math.Max(-10.0m, Math.Min(10.0m, TextForm.GetDecimal(TextTaxInflation.Text))), 2);
      // NoValue runs only when the reformatted text differs from the text saved in Tag on Enter.
      // If the user tabs through without editing, and the number formats back to the same string,
      // nothing is marked.
      if (TextTaxInflation.Text != (string)TextTaxInflation.Tag)
        NoValue();
      }

    /// <summary>
    /// This follows the same Enter pattern as the tax inflation box: the old text goes into Tag and
    /// the bare number goes into the box.
    /// </summary>
    private void TextTaxBumpRate_Enter(object sender, EventArgs e)
      {
      TextTaxBumpRate.Tag = TextTaxBumpRate.Text;
      TextTaxBumpRate.Text = TextForm.GetDecimal(TextTaxBumpRate.Text).ToString();
      }

    private void TextTaxBumpRate_Leave(object sender, EventArgs e)
      {
      // The bump rate uses a wider clamp of -15 to 15. For example, 20 becomes 15 and -18 becomes
      // -15, and the result is then formatted with 2 decimals.
      TextTaxBumpRate.Text = TextForm.SetPercent(Math.Max(-15.0m, Math.Min(15.0m, TextForm.GetDecimal(TextTaxBumpRate.Text))), 2);
      if (TextTaxBumpRate.Text != (string)TextTaxBumpRate.Tag)
        NoValue();
      }

    /// <summary>
    /// Changing the bump year has no text to compare against, so every selection change calls
    /// NoValue.
    /// </summary>
    private void DropTaxBumpYear_SelectedIndexChanged(object sender, EventArgs e)
      {
      NoValue();
      }

    /// <summary>
    /// Each toggle of the proposed-limit option calls NoValue, with no other work.
    /// </summary>
    private void CheckTaxProposedLimit_CheckedChanged(object sender, EventArgs e)
      {
      NoValue();
      }

    private void CheckTaxProposedSurcharge_CheckedChanged(object sender, EventArgs e)
      {
      NoValue();
      }

    /// <summary>
    /// Each asset checkbox handler first calls its matching ResolveHas method and then NoValue.
    /// Saving, deposit, annuity, plan, Roth and stock all follow this order.
    /// </summary>
    private void CheckSaving_CheckedChanged(object sender, EventArgs e)
      {
      ResolveHasSaving();
      NoValue();
      }

    private void CheckDeposit_CheckedChanged(object sender, EventArgs e)
      {
      ResolveHasDeposit();
      NoValue();
      }

    private void CheckAnnuity_CheckedChanged(object sender, EventArgs e)
      {
      ResolveHasAnnuity();
      NoValue();
      }

    private void CheckPlan_CheckedChanged(object sender, EventArgs e)
      {
      ResolveHasPlan();
      NoValue();
      }

    private void CheckRoth_CheckedChanged(object sender, EventArgs e)
      {
      ResolveHasRoth();
      NoValue();
      }

    private void CheckStock_CheckedChanged(object sender, EventArgs e)
      {
      ResolveHasStock();
      NoValue();
      }

    /// <summary>
    /// The asset value boxes share the Enter pattern: the formatted text is stored in Tag and a
    /// plain decimal is shown for editing.
    /// </summary>
    private void TextSavingValue_Enter(object sender, EventArgs e)
      {
      TextSavingValue.Tag = TextSavingValue.Text;
      TextSavingValue.Text = TextForm.GetDecimal(TextSavingValue.Text).ToString();
      }

    private void TextSavingValue_Leave(object sender, EventArgs e)
      {
      // Dollar amounts are formatted with 0 decimals and are not clamped. A negative entry
      // therefore passes through to SetDollar unchanged.
      TextSavingValue.Text = TextForm.SetDollar(TextForm.GetDecimal(TextSavingValue.Text), 0);
      if (TextSavingValue.Text != (string)TextSavingValue.Tag)
        NoValue();
      }

    private void TextSavingRate_Enter(object sender, EventArgs e)
      {
      TextSavingRate.Tag = TextSavingRate.Text;
      TextSavingRate.Text = TextForm.GetDecimal(TextSavingRate.Text).ToString();
      }

    private void TextSavingRate_Leave(object sender, EventArgs e)
      {
      // Asset rates get only an upper bound, max_rate_asset, and no lower bound. This differs from
      // the tax rates, which are clamped on both sides.
      TextSavingRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, TextForm.GetDecimal(TextSavingRate.Text)), 2);
      if (TextSavingRate.Text != (string)TextSavingRate.Tag)
        NoValue();
      }

    private void PushSavingIn_Click(object sender, EventArgs e)
      {
      // ViewOutlayIn receives the saving outlay object and the text of LabelSaving.
      ViewOutlayIn(outlay_saving, LabelSaving.Text);
      }

    private void PushSavingOut_Click(object sender, EventArgs e)
      {
      // The third argument to ViewOutlayOut is false here. The plan and Roth buttons pass true,
      // and the saving, deposit, annuity and stock buttons pass false.
      ViewOutlayOut(outlay_saving, LabelSaving.Text, false);
      }

    private void TextDepositValue_Enter(object sender, EventArgs e)
      {
      TextDepositValue.Tag = TextDepositValue.Text;
      TextDepositValue.Text = TextForm.GetDecimal(TextDepositValue.Text).ToString();
      }

    /// <summary>
    /// The deposit value is handled the same way as the saving value: formatted with 0 decimals,
    /// with NoValue called only when the text changed.
    /// </summary>
    private void TextDepositValue_Leave(object sender, EventArgs e)
      {
      TextDepositValue.Text = TextForm.SetDollar(TextForm.GetDecimal(TextDepositValue.Text), 0);
      if (TextDepositValue.Text != (string)TextDepositValue.Tag)
        NoValue();
      }

    private void TextDepositRate_Enter(object sender, EventArgs e)
      {
      TextDepositRate.Tag = TextDepositRate.Text;
      TextDepositRate.Text = TextForm.GetDecimal(TextDepositRate.Text).ToString();
      }

    private void TextDepositRate_Leave(object sender, EventArgs e)
      {
      // The deposit rate is capped at max_rate_asset, the same cap used for the saving rate.
      TextDepositRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, TextForm.GetDecimal(TextDepositRate.Text)), 2);
      if (TextDepositRate.Text != (string)TextDepositRate.Tag)
        NoValue();
      }

    private void PushDepositIn_Click(object sender, EventArgs e)
      {
      ViewOutlayIn(outlay_deposit, LabelDeposit.Text);
      }

    private void PushDepositOut_Click(object sender, EventArgs e)
      {
      ViewOutlayOut(outlay_deposit, LabelDeposit.Text, false);
      }

    private void TextAnnuityValue_Enter(object sender, EventArgs e)
      {
      TextAnnuityValue.Tag = TextAnnuityValue.Text;
      TextAnnuityValue.Text = TextForm.GetDecimal(TextAnnuityValue.Text).ToString();
      }

    private void TextAnnuityValue_Leave(object sender, EventArgs e)
      {
      // The annuity value, rate and cost boxes below all repeat the Tag comparison. Cost boxes are
      // dollar fields with 0 decimals and no clamp.
      TextAnnuityValue.Text = TextForm.SetDollar(TextForm.GetDecimal(TextAnnuityValue.Text), 0);
      if (TextAnnuityValue.Text != (string)TextAnnuityValue.Tag)
        NoValue();
      }

    private void TextAnnuityRate_Enter(object sender, EventArgs e)
      {
      TextAnnuityRate.Tag = TextAnnuityRate.Text;
      TextAnnuityRate.Text = TextForm.GetDecimal(TextAnnuityRate.Text).ToString();
      }

    private void TextAnnuityRate_Leave(object sender, EventArgs e)
      {
      TextAnnuityRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, TextForm.GetDecimal(TextAnnuityRate.Text)), 2);
      if (TextAnnuityRate.Text != (string)TextAnnuityRate.Tag)
        NoValue();
      }

    private void TextAnnuityCost_Enter(object sender, EventArgs e)
      {
      TextAnnuityCost.Tag = TextAnnuityCost.Text;
      TextAnnuityCost.Text = TextForm.GetDecimal(TextAnnuityCost.Text).ToString();
      }

    private void TextAnnuityCost_Leave(object sender, EventArgs e)
      {
      TextAnnuityCost.Text = TextForm.SetDollar(TextForm.GetDecimal(TextAnnuityCost.Text), 0);
      if (TextAnnuityCost.Text != (string)TextAnnuityCost.Tag)
        NoValue();
      }

    /// <summary>
    /// The annuity In and Out buttons pass outlay_annuity together with the text of LabelAnnuity.
    /// </summary>
    private void PushAnnuityIn_Click(object sender, EventArgs e)
      {
      ViewOutlayIn(outlay_annuity, LabelAnnuity.Text);
      }

    private void PushAnnuityOut_Click(object sender, EventArgs e)
      {
      ViewOutlayOut(outlay_annuity, LabelAnnuity.Text, false);
      }

    private void TextPlanValue_Enter(object sender, EventArgs e)
      {
      TextPlanValue.Tag = TextPlanValue.Text;
      TextPlanValue.Text = TextForm.GetDecimal(TextPlanValue.Text).ToString();
      }

    private void TextPlanValue_Leave(object sender, EventArgs e)
      {
      TextPlanValue.Text = TextForm.SetDollar(TextForm.GetDecimal(TextPlanValue.Text), 0);
      if (TextPlanValue.Text != (string)TextPlanValue.Tag)
        NoValue();
      }

    private void TextPlanRate_Enter(object sender, EventArgs e)
      {
      TextPlanRate.Tag = TextPlanRate.Text;
      TextPlanRate.Text = TextForm.GetDecimal(TextPlanRate.Text).ToString();
      }

    private void TextPlanRate_Leave(object sender, EventArgs e)
      {
      TextPlanRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, TextForm.GetDecimal(TextPlanRate.Text)), 2);
      if (TextPlanRate.Text != (string)TextPlanRate.Tag)
        NoValue();
      }

    private void TextPlanCost_Enter(object sender, EventArgs e)
      {
      TextPlanCost.Tag = TextPlanCost.Text;
      TextPlanCost.Text = TextForm.GetDecimal(TextPlanCost.Text).ToString();
      }

    private void TextPlanCost_Leave(object sender, EventArgs e)
      {
      TextPlanCost.Text = TextForm.SetDollar(TextForm.GetDecimal(TextPlanCost.Text), 0);
      if (TextPlanCost.Text != (string)TextPlanCost.Tag)
        NoValue();
      }

    private void PushPlanIn_Click(object sender, EventArgs e)
      {
      ViewOutlayIn(outlay_plan, LabelPlan.Text);
      }

    private void PushPlanOut_Click(object sender, EventArgs e)
      {
      // The plan is one of the two assets, along with Roth, that call ViewOutlayOut with true.
      ViewOutlayOut(outlay_plan, LabelPlan.Text, true);
      }

    private void PushPlanFind_Click(object sender, EventArgs e)
      {
      // The Find button on the plan panel hands off to DoFindWith, and this handler makes no other
      // change.
      DoFindWith();
      }

    /// <summary>
    /// Toggling plan reinvestment calls NoValue and nothing else.
    /// </summary>
    private void CheckPlanReinvest_CheckedChanged(object sender, EventArgs e)
      {
      NoValue();
      }

    private void TextRothValue_Enter(object sender, EventArgs e)
      {
      TextRothValue.Tag = TextRothValue.Text;
      TextRothValue.Text = TextForm.GetDecimal(TextRothValue.Text).ToString();
      }

    private void TextRothValue_Leave(object sender, EventArgs e)
      {
      // The Roth value, rate and cost boxes follow the same dollar and percent rules as the other
      // assets.
      TextRothValue.Text = TextForm.SetDollar(TextForm.GetDecimal(TextRothValue.Text), 0);
      if (TextRothValue.Text != (string)TextRothValue.Tag)
        NoValue();
      }

    private void TextRothRate_Enter(object sender, EventArgs e)
      {
      TextRothRate.Tag = TextRothRate.Text;
      TextRothRate.Text = TextForm.GetDecimal(TextRothRate.Text).ToString();
      }

    private void TextRothRate_Leave(object sender, EventArgs e)
      {
      TextRothRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, TextForm.GetDecimal(TextRothRate.Text)), 2);
      if (TextRothRate.Text != (string)TextRothRate.Tag)
        NoValue();
      }

    private void TextRothCost_Enter(object sender, EventArgs e)
      {
      TextRothCost.Tag = TextRothCost.Text;
      TextRothCost.Text = TextForm.GetDecimal(TextRothCost.Text).ToString();
      }

    private void TextRothCost_Leave(object sender, EventArgs e)
      {
      TextRothCost.Text = TextForm.SetDollar(TextForm.GetDecimal(TextRothCost.Text), 0);
      if (TextRothCost.Text != (string)TextRothCost.Tag)
        NoValue();
      }

    private void PushRothIn_Click(object sender, EventArgs e)
      {
      ViewOutlayIn(outlay_roth, LabelRoth.Text);
      }

    private void PushRothOut_Click(object sender, EventArgs e)
      {
      // Like the plan button, the Roth Out button passes true as the third argument.
      ViewOutlayOut(outlay_roth, LabelRoth.Text, true);
      }

    private void TextStockValue_Enter(object sender, EventArgs e)
      {
      TextStockValue.Tag = TextStockValue.Text;
      TextStockValue.Text = TextForm.GetDecimal(TextStockValue.Text).ToString();
      }

    private void TextStockValue_Leave(object sender, EventArgs e)
      {
      // The stock value is reformatted with 0 decimals, and NoValue runs only on a change.
      TextStockValue.Text = TextForm.SetDollar(TextForm.GetDecimal(TextStockValue.Text), 0);
      if (TextStockValue.Text != (string)TextStockValue.Tag)
        NoValue();
      }

    private void TextStockRate_Enter(object sender, EventArgs e)
      {
      TextStockRate.Tag = TextStockRate.Text;
      TextStockRate.Text = TextForm.GetDecimal(TextStockRate.Text).ToString();
      }

    private void TextStockRate_Leave(object sender, EventArgs e)
      {
      TextStockRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, TextForm.GetDecimal(TextStockRate.Text)), 2);
      if (TextStockRate.Text != (string)TextStockRate.Tag)
        NoValue();
      }

    private void TextStockCost_Enter(object sender, EventArgs e)
      {
      TextStockCost.Tag = TextStockCost.Text;
      TextStockCost.Text = TextForm.GetDecimal(TextStockCost.Text).ToString();
      }

    private void TextStockCost_Leave(object sender, EventArgs e)
      {
      TextStockCost.Text = TextForm.SetDollar(TextForm.GetDecimal(TextStockCost.Text), 0);
      if (TextStockCost.Text != (string)TextStockCost.Tag)
        NoValue();
      }

    private void PushStockIn_Click(object sender, EventArgs e)
      {
      ViewOutlayIn(outlay_stock, LabelStock.Text);
      }

    private void PushStockOut_Click(object sender, EventArgs e)
      {
      // The stock Out button passes false as the third argument to ViewOutlayOut.
      ViewOutlayOut(outlay_stock, LabelStock.Text, false);
      }

    private void TextHomeValue_Enter(object sender, EventArgs e)
      {
      TextHomeValue.Tag = TextHomeValue.Text;
      TextHomeValue.Text = TextForm.GetDecimal(TextHomeValue.Text).ToString();
      }

    private void TextHomeValue_Leave(object sender, EventArgs e)
      {
      TextHomeValue.Text = TextForm.SetDollar(TextForm.GetDecimal(TextHomeValue.Text), 0);
      // A changed home value needs one extra step before NoValue: ResolveHome runs first.
      if (TextHomeValue.Text != (string)TextHomeValue.Tag)
        {
        ResolveHome();
        NoValue();
        }
      }

    private void TextHomeRate_Enter(object sender, EventArgs e)
      {
      TextHomeRate.Tag = TextHomeRate.Text;
      TextHomeRate.Text = TextForm.GetDecimal(TextHomeRate.Text).ToString();
      }

    private void TextHomeRate_Leave(object sender, EventArgs e)
      {
      // The home rate is capped at max_rate_asset, the same cap used for the investment assets.
      TextHomeRate.Text = TextForm.SetPercent(Math.Min(max_rate_asset, TextForm.GetDecimal(TextHomeRate.Text)), 2);
      if (TextHomeRate.Text != (string)TextHomeRate.Tag)
        NoValue();
      }

    private void TextHomeCost_Enter(object sender, EventArgs e)
      {
      TextHomeCost.Tag = TextHomeCost.Text;
      TextHomeCost.Text = TextForm.GetDecimal(TextHomeCost.Text).ToString();
      }

    private void TextHomeCost_Leave(object sender, EventArgs e)
      {
      TextHomeCost.Text = TextForm.SetDollar(TextForm.GetDecimal(TextHomeCost.Text), 0);
      if (TextHomeCost.Text != (string)TextHomeCost.Tag)
        NoValue();
      }

    private void TextMortBalance_Enter(object sender, EventArgs e)
      {
      TextMortBalance.Tag = TextMortBalance.Text;
      TextMortBalance.Text = TextForm.GetDecimal(TextMortBalance.Text).ToString();
      }

    private void TextMortBalance_Leave(object sender, EventArgs e)
      {
      TextMortBalance.Text = TextForm.SetDollar(TextForm.GetDecimal(TextMortBalance.Text), 0);
      // After a changed mortgage balance, ResolveMortgage runs first. PanelMortgage.Enabled is
      // read only after that call, and ResolveMortgageCount runs only if the panel is enabled at
      // that point.
      if (TextMortBalance.Text != (string)TextMortBalance.Tag)
        {
        ResolveMortgage();
        if (PanelMortgage.Enabled)
          ResolveMortgageCount();
        NoValue();
        }
      }

    private void TextMortRate_Enter(object sender, EventArgs e)
      {
      TextMortRate.Tag = TextMortRate.Text;
      TextMortRate.Text = TextForm.GetDecimal(TextMortRate.Text).ToString();
      }

    private void TextMortRate_Leave(object sender, EventArgs e)
      {
      // Loan rates use their own cap, max_rate_loan, instead of max_rate_asset.
      TextMortRate.Text = TextForm.SetPercent(Math.Min(max_rate_loan, TextForm.GetDecimal(TextMortRate.Text)), 2);
      if (TextMortRate.Text != (string)TextMortRate.Tag)
        {
        // A changed mortgage rate always calls ResolveMortgageCount, without the
        // PanelMortgage.Enabled check that the balance handler makes.
        ResolveMortgageCount();
        NoValue();
        }
      }

    private void TextMortPayment_Enter(object sender, EventArgs e)
      {
      TextMortPayment.Tag = TextMortPayment.Text;
      TextMortPayment.Text = TextForm.GetDecimal(TextMortPayment.Text).ToString();
      }

    private void TextMortPayment_Leave(object sender, EventArgs e)
      {
      TextMortPayment.Text = TextForm.SetDollar(TextForm.GetDecimal(TextMortPayment.Text), 0);
      // A changed mortgage payment also recomputes the count, and then calls NoValue.
      if (TextMortPayment.Text != (string)TextMortPayment.Tag)
        {
        ResolveMortgageCount();
        NoValue();
        }
      }

    private void TextCreditBalance_Enter(object sender, EventArgs e)
      {
      TextCreditBalance.Tag = TextCreditBalance.Text;
      TextCreditBalance.Text = TextForm.GetDecimal(TextCreditBalance.Text).ToString();
      }

    private void TextCreditBalance_Leave(object sender, EventArgs e)
      {
      TextCreditBalance.Text = TextForm.SetDollar(TextForm.GetDecimal(TextCreditBalance.Text), 0);
      // The credit balance follows the mortgage order: ResolveCredit runs first, and then
      // ResolveCreditCount runs only if PanelCredit is enabled at that point.
      if (TextCreditBalance.Text != (string)TextCreditBalance.Tag)
        {
        ResolveCredit();
        if (PanelCredit.Enabled)
          ResolveCreditCount();
        NoValue();
        }
      }

    private void TextCreditRate_Enter(object sender, EventArgs e)
      {
      TextCreditRate.Tag = TextCreditRate.Text;
      TextCreditRate.Text = TextForm.GetDecimal(TextCreditRate.Text).ToString();
      }

    private void TextCreditRate_Leave(object sender, EventArgs e)
      {
      // The credit rate is capped at max_rate_loan, and a change always recomputes the credit
      // count.
      TextCreditRate.Text = TextForm.SetPercent(Math.Min(max_rate_loan, TextForm.GetDecimal(TextCreditRate.Text)), 2);
      if (TextCreditRate.Text != (string)TextCreditRate.Tag)
        {
        ResolveCreditCount();
        NoValue();
        }
      }

    private void TextCreditPayment_Enter(object sender, EventArgs e)
      {
      TextCreditPayment.Tag = TextCreditPayment.Text;
      TextCreditPayment.Text = TextForm.GetDecimal(TextCreditPayment.Text).ToString();
      }

    private void TextCreditPayment_Leave(object sender, EventArgs e)
      {
      TextCreditPayment.Text = TextForm.SetDollar(TextForm.GetDecimal(TextCreditPayment.Text), 0);
      // A changed credit payment calls ResolveCreditCount before NoValue, matching the mortgage
      // payment handler.
      if (TextCreditPayment.Text != (string)TextCreditPayment.Tag)
        {
        ResolveCreditCount();
        NoValue();
        }
      }

    private void GridConvert_FontChanged(object sender, EventArgs e)
      {
		// After a font change, the grid is refilled using the currently selected row, so the
		// selection is kept.
		ConversionFill(GridConvert.SelectedY);
      }

    /// <summary>
    /// Cursor.Position is in screen coordinates. The grid's client origin is converted to screen
    /// coordinates and subtracted from it. For example, a cursor at (500, 300) and a grid origin at
    /// (420, 250) give the local point (80, 50), which HitTest turns into a column and a row.
    /// </summary>
    private void GridConvert_DoubleClick(object sender, EventArgs e)
      {
      // Get the cursor point.
      Point Spot = Cursor.Position;

      // Convert from screen to local client coordinates.
      Point Origin = GridConvert.PointToScreen(Point.Empty);
      int X = Spot.X - Origin.X;
      int Y = Spot.Y - Origin.Y;

      // Hit test.
      int Col = 0;
      int Row = 0;
      // HitTest writes its results into Col and Row through ref arguments. Row 0 is not passed on
      // as a click, and any other row simulates a press of the Edit button.
      GridConvert.HitTest(X, Y, ref Col, ref Row);

      // Click cell.
      if (Row != 0)
        PushRothEdit.PerformClick();
      }

    /// <summary>
    /// A new empty Packet is passed into FormConversion. If the dialog returns OK, the packet it
    /// hands back is synced, appended to list_convert, and sorted starting from the last index. The
    /// index that ConversionSort returns is then used to fill and select the grid. If the dialog is
    /// cancelled, list_convert is left unchanged.
    /// </summary>
    private void PushRothAdd_Click(object sender, EventArgs e)
      {
      // Create.
      Packet Data = new Packet();

      // No-wait flag.
      bool NoWait = true;

      // Create form.
      FormConversion Dialog = new FormConversion(RPath, GetFontFactor(GetFontSize()), pool_list, DataPerson, NoWait);
      Dialog.ShowHelpFile += ShowHelpFile;
      // The dialog's Init gets this form's Init as its Parent, and the dialog's help requests are
      // routed to this form's ShowHelpFile.
      Dialog.Init.Parent = Init;
      Dialog.DataRoth = Data;

      // Activate.
      if (Dialog.ShowDialog(this) == DialogResult.OK)
        {
        // Extract packet.
        Data = Dialog.DataRoth;

        // Readjust.
        ConversionSync(Data);

        // Add object.
        list_convert.Add(Dialog.DataRoth);

        // Sort.
        int Line = ConversionSort(list_convert.Count - 1);

        // Fill.
        ConversionFill(Line);

        // Dirty data.
        NoValue();

        // Recalculate.
        DoRothShow();
        }
      }

    /// <summary>
    /// GridConvert.SelectedY is used directly as the index into list_convert. The packet returned
    /// on OK replaces the entry at that index and is then re-sorted. ConversionSort returns the
    /// packet's new position, and ConversionFill uses that position so the edited row stays
    /// selected.
    /// </summary>
    private void PushRothEdit_Click(object sender, EventArgs e)
      {
      // Get selected.
      int Line = GridConvert.SelectedY;

      // Get object.
      Packet Data = (Packet)list_convert[Line];

      // No-wait flag.
      bool NoWait = true;

      // Create form.
      FormConversion Dialog = new FormConversion(RPath, GetFontFactor(GetFontSize()), pool_list, DataPerson, NoWait);
      // The dialog is set up the same way as in the Add handler: the help hook, the parent Init,
      // and the packet being edited.
      Dialog.ShowHelpFile += ShowHelpFile;
      Dialog.Init.Parent = Init;
      Dialog.DataRoth = Data;

      // Activate.
      if (Dialog.ShowDialog(this) == DialogResult.OK)
        {
        // Extract packet.
        Data = Dialog.DataRoth;

        // Readjust.
        ConversionSync(Data);

        // Replace.
        list_convert[Line] = Data;

        // Sort.
        Line = ConversionSort(Line);

        // Fill.
        ConversionFill(Line);

        // Dirty data.
        NoValue();

        // Recalculate.
        DoRothShow();
        }
      }

    /// <summary>
    /// When nothing is selected, SelectedY is -1, and the handler does nothing.
    /// </summary>
    private void PushRothDelete_Click(object sender, EventArgs e)
      {
      int Row = GridConvert.SelectedY;
      if (Row != -1)
        {
        // The confirmation prompt names the packet by its Description string. When the user
        // confirms, the entry is removed, the grid is refilled at row 0, NoValue is called, and
        // the results are recalculated.
        if (MessageBox.Show(this, "Remove " + ((Packet)list_convert[Row]).GetString("Description") + "?", "Confirm",
          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          {
          // Unlink.
          list_convert.RemoveAt(Row);

          // Fill.
		  ConversionFill(0);

          // Dirty data.
          NoValue();

          // Recalculate.
          DoRothShow();
          }
        }
      }

    /// <summary>
    /// NoValue is always called. DoRothShow runs only while PanelGraph is visible.
    /// </summary>
    private void CheckMatch_CheckedChanged(object sender, EventArgs e)
      {
      NoValue();
      if (PanelGraph.Visible)
        DoRothShow();
      }

    #endregion

    #region Graph

    /// <summary>
    /// CheckedChanged fires both on the radio button that loses its check and on the one that gains
    /// it. The Checked test makes only the newly selected button call ResolveViewGraph, so the view
    /// is resolved once per switch.
    /// </summary>
    private void RadioGraphIncome_CheckedChanged(object sender, EventArgs e)
      {
      if (RadioGraphIncome.Checked)
        {
        ResolveViewGraph();
        // The graph is redrawn only when ValidRothShow is set, so switching views before any
        // calculation only resolves the view.
        if (ValidRothShow)
          ShowGraph();
        }
      }

    private void RadioGraphBalance_CheckedChanged(object sender, EventArgs e)
      {
      if (RadioGraphBalance.Checked)
        {
        // The balance view follows the same rule: it resolves on the newly checked button and
        // redraws only if ValidRothShow is set.
        ResolveViewGraph();
        if (ValidRothShow)
          ShowGraph();
        }
      }

    private void RadioGraphTax_CheckedChanged(object sender, EventArgs e)
      {
      if (RadioGraphTax.Checked)
        {
        // The tax view uses the same guard and order as the other two radio buttons.
        ResolveViewGraph();
        if (ValidRothShow)
          ShowGraph();
        }
      }

    private void TrackGraphTax_ValueChanged(object sender, EventArgs e)
      {
      // Moving the track bar does nothing unless ValidRothShow is set. When it is set, DoGraphTax
      // runs first, and ValidRothShow is read again before ShowGraph, so a value cleared during
      // that call stops the redraw.
      if (ValidRothShow)
        {
        // Graph tax case.
        DoGraphTax();

        // Refresh graph.
        if (ValidRothShow)
          ShowGraph();
        }
      }

    #endregion
  }
}
