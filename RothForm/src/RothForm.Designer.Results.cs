/*
 * Builds the controls for the client name row, the Description page, the Roth comparison page, the
 * Graph page and the first part of the Preview page, all within InitializeResults on the partial
 * form class. Each control gets absolute pixel position, size, tab order and caption, is added to
 * its parent's Controls collection, and has its event handlers attached. Coordinates are chosen so
 * that captions and values share bottom edges and columns meet without overlap, and anchors decide
 * which controls stretch when a page grows. Text, Font and Size are assigned before the matching
 * change event is subscribed, so these initial assignments do not call the form's handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Library;

namespace RothForm
{
  public partial class RothForm : Library.BaseForm
  {
    /// <summary>
    /// Each name label's TabIndex precedes its box; tax slider starts hidden.
    /// </summary>
    private void InitializeResults()
    {
      // The last-name box shares the 108 by 20 size of the first and middle boxes, so the three
      // name fields form an even row.
      this.TextClientNameLast.Size = new System.Drawing.Size(108, 20);
      this.TextClientNameLast.TabIndex = 6;
      // Text is cleared before the TextChanged handler is attached on the next line, so this
      // initial assignment never reaches TextClientNameLast_TextChanged; keep that order if more
      // properties are set here.
      this.TextClientNameLast.Text = "";
      // Every typed character or programmatic Text change in the last-name box raises TextChanged
      // and calls this handler; the first and middle boxes each get their own handler rather than
      // sharing one.
      this.TextClientNameLast.TextChanged += new System.EventHandler(this.TextClientNameLast_TextChanged);
      // 
      // TextClientNameMiddle
      // 
      this.TextClientNameMiddle.Location = new System.Drawing.Point(176, 24);
      this.TextClientNameMiddle.Name = "TextClientNameMiddle";
      this.TextClientNameMiddle.Size = new System.Drawing.Size(108, 20);
      // TabIndex 4 follows the middle caption at 3; the name row runs caption 0, then caption/box
      // pairs 1-2, 3-4 and 5-6 from left to right.
      this.TextClientNameMiddle.TabIndex = 4;
      this.TextClientNameMiddle.Text = "";
      this.TextClientNameMiddle.TextChanged += new System.EventHandler(this.TextClientNameMiddle_TextChanged);
      // 
      // TextClientNameFirst
      // 
      this.TextClientNameFirst.Location = new System.Drawing.Point(64, 24);
      this.TextClientNameFirst.Name = "TextClientNameFirst";
      this.TextClientNameFirst.Size = new System.Drawing.Size(108, 20);
      this.TextClientNameFirst.TabIndex = 2;
      this.TextClientNameFirst.Text = "";
      // As with the other two boxes, Text is emptied first and the handler attached afterwards, so
      // construction raises no handled TextChanged event.
      this.TextClientNameFirst.TextChanged += new System.EventHandler(this.TextClientNameFirst_TextChanged);
      // 
      // LabelClientName
      // 
      this.LabelClientName.Location = new System.Drawing.Point(8, 28);
      this.LabelClientName.Name = "LabelClientName";
      this.LabelClientName.Size = new System.Drawing.Size(52, 16);
      this.LabelClientName.TabIndex = 0;
      this.LabelClientName.Text = "Name";
      // 
      // LabelClientNameLast
      // 
      this.LabelClientNameLast.Location = new System.Drawing.Point(292, 8);
      this.LabelClientNameLast.Name = "LabelClientNameLast";
      this.LabelClientNameLast.Size = new System.Drawing.Size(44, 16);
      this.LabelClientNameLast.TabIndex = 5;
      this.LabelClientNameLast.Text = "Last";
      // 
      // LabelClientNameMiddle
      // 
      this.LabelClientNameMiddle.Location = new System.Drawing.Point(180, 8);
      this.LabelClientNameMiddle.Name = "LabelClientNameMiddle";
      this.LabelClientNameMiddle.Size = new System.Drawing.Size(44, 16);
      this.LabelClientNameMiddle.TabIndex = 3;
      this.LabelClientNameMiddle.Text = "Middle";
      // 
      // LabelClientNameFirst
      // 
      this.LabelClientNameFirst.Location = new System.Drawing.Point(68, 8);
      this.LabelClientNameFirst.Name = "LabelClientNameFirst";
      this.LabelClientNameFirst.Size = new System.Drawing.Size(44, 16);
      this.LabelClientNameFirst.TabIndex = 1;
      this.LabelClientNameFirst.Text = "First";
      // 
      // PageDescription
      // 
      this.PageDescription.Controls.Add(this.GroupPersonal);
      this.PageDescription.Controls.Add(this.TextDescription);
      this.PageDescription.Controls.Add(this.LabelDescription);
      // The page is placed at (4, 22) with size 716 by 633, the same bounds used for every tab
      // page set up in this method.
      this.PageDescription.Location = new System.Drawing.Point(4, 22);
      this.PageDescription.Name = "PageDescription";
      this.PageDescription.Size = new System.Drawing.Size(716, 633);
      this.PageDescription.TabIndex = 2;
      this.PageDescription.Text = "Description";
      // 
      // GroupPersonal
      // 
      this.GroupPersonal.Controls.Add(this.LabelBaseStateValue);
      this.GroupPersonal.Controls.Add(this.LabelBaseState);
      this.GroupPersonal.Controls.Add(this.LabelBaseSexValue);
      this.GroupPersonal.Controls.Add(this.LabelBaseSex);
      this.GroupPersonal.Controls.Add(this.LabelBaseAgeValue);
      this.GroupPersonal.Controls.Add(this.LabelBaseAge);
      this.GroupPersonal.Controls.Add(this.LabelBaseNameValue);
      this.GroupPersonal.Controls.Add(this.LabelBaseName);
      // The group spans x 8 to 344; the description box below ends at 84 + 252 = 336, leaving an
      // 8-pixel inset on the right inside the group's span.
      this.GroupPersonal.Location = new System.Drawing.Point(8, 8);
      this.GroupPersonal.Name = "GroupPersonal";
      this.GroupPersonal.Size = new System.Drawing.Size(336, 124);
      this.GroupPersonal.TabIndex = 0;
      // TabStop is false so the group frame never takes focus itself; tabbing moves into its
      // children by their own TabIndex values.
      this.GroupPersonal.TabStop = false;
      this.GroupPersonal.Text = "Personal Information";
      // 
      // LabelBaseStateValue
      // 
      this.LabelBaseStateValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      // The value column begins at x 76: captions start at 8 and are 64 wide, ending at 72, which
      // leaves a 4-pixel gap.
      this.LabelBaseStateValue.Location = new System.Drawing.Point(76, 96);
      this.LabelBaseStateValue.Name = "LabelBaseStateValue";
      this.LabelBaseStateValue.Size = new System.Drawing.Size(28, 20);
      this.LabelBaseStateValue.TabIndex = 7;
      // 
      // LabelBaseState
      // 
      this.LabelBaseState.Location = new System.Drawing.Point(8, 100);
      this.LabelBaseState.Name = "LabelBaseState";
      this.LabelBaseState.Size = new System.Drawing.Size(64, 16);
      this.LabelBaseState.TabIndex = 6;
      this.LabelBaseState.Text = "State";
      // 
      // LabelBaseSexValue
      // 
      this.LabelBaseSexValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.LabelBaseSexValue.Location = new System.Drawing.Point(76, 72);
      this.LabelBaseSexValue.Name = "LabelBaseSexValue";
      // The sex value is 56 wide, twice the 28 used for age and state, while the name value below
      // is 252 wide.
      this.LabelBaseSexValue.Size = new System.Drawing.Size(56, 20);
      this.LabelBaseSexValue.TabIndex = 5;
      // 
      // LabelBaseSex
      // 
      this.LabelBaseSex.Location = new System.Drawing.Point(8, 76);
      this.LabelBaseSex.Name = "LabelBaseSex";
      this.LabelBaseSex.Size = new System.Drawing.Size(64, 16);
      this.LabelBaseSex.TabIndex = 4;
      this.LabelBaseSex.Text = "Sex";
      // 
      // LabelBaseAgeValue
      // 
      this.LabelBaseAgeValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.LabelBaseAgeValue.Location = new System.Drawing.Point(76, 48);
      this.LabelBaseAgeValue.Name = "LabelBaseAgeValue";
      this.LabelBaseAgeValue.Size = new System.Drawing.Size(28, 20);
      this.LabelBaseAgeValue.TabIndex = 3;
      // 
      // LabelBaseAge
      // 
      this.LabelBaseAge.Location = new System.Drawing.Point(8, 52);
      this.LabelBaseAge.Name = "LabelBaseAge";
      this.LabelBaseAge.Size = new System.Drawing.Size(64, 16);
      this.LabelBaseAge.TabIndex = 2;
      this.LabelBaseAge.Text = "Age";
      // 
      // LabelBaseNameValue
      // 
      this.LabelBaseNameValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.LabelBaseNameValue.Location = new System.Drawing.Point(76, 24);
      this.LabelBaseNameValue.Name = "LabelBaseNameValue";
      // The name value spans 76 to 328, 8 pixels inside the 336-wide group.
      this.LabelBaseNameValue.Size = new System.Drawing.Size(252, 20);
      this.LabelBaseNameValue.TabIndex = 1;
      // 
      // LabelBaseName
      // 
      this.LabelBaseName.Location = new System.Drawing.Point(8, 28);
      this.LabelBaseName.Name = "LabelBaseName";
      this.LabelBaseName.Size = new System.Drawing.Size(64, 16);
      this.LabelBaseName.TabIndex = 0;
      this.LabelBaseName.Text = "Name";
      // 
      // TextDescription
      // 
      this.TextDescription.Location = new System.Drawing.Point(84, 140);
      this.TextDescription.Name = "TextDescription";
      this.TextDescription.Size = new System.Drawing.Size(252, 20);
      this.TextDescription.TabIndex = 2;
      this.TextDescription.Text = "";
      // Text is emptied before the handler is attached, so only later edits to the description
      // call TextDescription_TextChanged.
      this.TextDescription.TextChanged += new System.EventHandler(this.TextDescription_TextChanged);
      // 
      // LabelDescription
      // 
      this.LabelDescription.Location = new System.Drawing.Point(16, 144);
      this.LabelDescription.Name = "LabelDescription";
      this.LabelDescription.Size = new System.Drawing.Size(64, 16);
      this.LabelDescription.TabIndex = 1;
      this.LabelDescription.Text = "Description";
      // 
      // PageRoth
      // 
      this.PageRoth.Controls.Add(this.PanelGraphView);
      this.PageRoth.Controls.Add(this.PanelGraph);
      this.PageRoth.Controls.Add(this.GroupConvert);
      this.PageRoth.Location = new System.Drawing.Point(4, 22);
      this.PageRoth.Name = "PageRoth";
      this.PageRoth.Size = new System.Drawing.Size(716, 633);
      this.PageRoth.TabIndex = 9;
      this.PageRoth.Text = "Roth";
      // 
      // PanelGraphView
      // 
      this.PanelGraphView.Controls.Add(this.RadioGraphBalance);
      this.PanelGraphView.Controls.Add(this.TextTotalBenefit);
      this.PanelGraphView.Controls.Add(this.TextTotalCost);
      this.PanelGraphView.Controls.Add(this.LabelTotalCost);
      this.PanelGraphView.Controls.Add(this.LabelTotalBenefit);
      this.PanelGraphView.Controls.Add(this.PanelGraphTax);
      this.PanelGraphView.Controls.Add(this.RadioGraphTax);
      this.PanelGraphView.Controls.Add(this.RadioGraphIncome);
      // The panel runs from x 12 to 712, 4 pixels short of the 716-wide page.
      this.PanelGraphView.Location = new System.Drawing.Point(12, 160);
      this.PanelGraphView.Name = "PanelGraphView";
      this.PanelGraphView.Size = new System.Drawing.Size(700, 52);
      this.PanelGraphView.TabIndex = 1;
      // 
      // RadioGraphBalance
      // 
      this.RadioGraphBalance.Location = new System.Drawing.Point(12, 20);
      this.RadioGraphBalance.Name = "RadioGraphBalance";
      this.RadioGraphBalance.Size = new System.Drawing.Size(152, 16);
      this.RadioGraphBalance.TabIndex = 1;
      this.RadioGraphBalance.Text = "View asset balance";
      this.RadioGraphBalance.CheckedChanged += new System.EventHandler(this.RadioGraphBalance_CheckedChanged);
      // 
      // TextTotalBenefit
      // 
      this.TextTotalBenefit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      // The 11.25-point bold font makes the totals larger than the 9.75-point rows in the Before
      // and After groups.
      this.TextTotalBenefit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextTotalBenefit.Location = new System.Drawing.Point(568, 28);
      this.TextTotalBenefit.Name = "TextTotalBenefit";
      this.TextTotalBenefit.Size = new System.Drawing.Size(116, 20);
      this.TextTotalBenefit.TabIndex = 7;
      this.TextTotalBenefit.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // TextTotalCost
      // 
      this.TextTotalCost.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextTotalCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      // Cost sits at y 8 and benefit at y 28 in 20-pixel rows; the benefit row ends at 48, 4
      // pixels above the 52-tall panel's bottom.
      this.TextTotalCost.Location = new System.Drawing.Point(568, 8);
      this.TextTotalCost.Name = "TextTotalCost";
      this.TextTotalCost.Size = new System.Drawing.Size(116, 20);
      this.TextTotalCost.TabIndex = 5;
      this.TextTotalCost.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // LabelTotalCost
      // 
      this.LabelTotalCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      // The caption column starts at x 452 and is 116 wide, ending exactly at 568 where the value
      // column begins.
      this.LabelTotalCost.Location = new System.Drawing.Point(452, 8);
      this.LabelTotalCost.Name = "LabelTotalCost";
      this.LabelTotalCost.Size = new System.Drawing.Size(116, 20);
      // Tab order here runs cost caption 4, cost value 5, benefit caption 6, benefit value 7,
      // after the radios at 0 to 2 and the slider panel at 3.
      this.LabelTotalCost.TabIndex = 4;
      this.LabelTotalCost.Text = "Total Cost";
      // 
      // LabelTotalBenefit
      // 
      this.LabelTotalBenefit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelTotalBenefit.Location = new System.Drawing.Point(452, 28);
      this.LabelTotalBenefit.Name = "LabelTotalBenefit";
      this.LabelTotalBenefit.Size = new System.Drawing.Size(116, 20);
      this.LabelTotalBenefit.TabIndex = 6;
      this.LabelTotalBenefit.Text = "Total Benefit";
      // 
      // PanelGraphTax
      // 
      this.PanelGraphTax.Controls.Add(this.TrackGraphTax);
      this.PanelGraphTax.Location = new System.Drawing.Point(168, 4);
      this.PanelGraphTax.Name = "PanelGraphTax";
      this.PanelGraphTax.Size = new System.Drawing.Size(240, 48);
      this.PanelGraphTax.TabIndex = 3;
      // A hidden parent hides all its children, but the slider is also marked hidden on its own,
      // so showing this panel alone still leaves the slider invisible; both must be made visible
      // to display it.
      this.PanelGraphTax.Visible = false;
      // 
      // TrackGraphTax
      // 
      this.TrackGraphTax.LargeChange = 1;
      this.TrackGraphTax.Location = new System.Drawing.Point(4, 0);
      this.TrackGraphTax.Name = "TrackGraphTax";
      this.TrackGraphTax.Size = new System.Drawing.Size(232, 45);
      this.TrackGraphTax.TabIndex = 0;
      // TopLeft draws tick marks only above the horizontal track.
      this.TrackGraphTax.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
      this.TrackGraphTax.Visible = false;
      // ValueChanged fires on every thumb move, whether from the user or from code assigning
      // Value.
      this.TrackGraphTax.ValueChanged += new System.EventHandler(this.TrackGraphTax_ValueChanged);
      // 
      // RadioGraphTax
      // 
      this.RadioGraphTax.Location = new System.Drawing.Point(12, 36);
      this.RadioGraphTax.Name = "RadioGraphTax";
      this.RadioGraphTax.Size = new System.Drawing.Size(152, 16);
      this.RadioGraphTax.TabIndex = 2;
      this.RadioGraphTax.Text = "View tax bracket";
      this.RadioGraphTax.CheckedChanged += new System.EventHandler(this.RadioGraphTax_CheckedChanged);
      // 
      // RadioGraphIncome
      // 
      this.RadioGraphIncome.Location = new System.Drawing.Point(12, 4);
      this.RadioGraphIncome.Name = "RadioGraphIncome";
      this.RadioGraphIncome.Size = new System.Drawing.Size(152, 16);
      this.RadioGraphIncome.TabIndex = 0;
      this.RadioGraphIncome.Text = "View cash flow summary";
      this.RadioGraphIncome.CheckedChanged += new System.EventHandler(this.RadioGraphIncome_CheckedChanged);
      // 
      // PanelGraph
      // 
      this.PanelGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      // GroupAfter is added before GroupBefore, but they occupy x 0 to 336 and 352 to 688 and
      // never overlap, so the order has no visual effect.
      this.PanelGraph.Controls.Add(this.GroupAfter);
      this.PanelGraph.Controls.Add(this.GroupBefore);
      this.PanelGraph.Location = new System.Drawing.Point(12, 216);
      this.PanelGraph.Name = "PanelGraph";
      this.PanelGraph.Size = new System.Drawing.Size(700, 412);
      this.PanelGraph.TabIndex = 2;
      // The handler is attached after Size is set, so the initial size assignment does not invoke
      // PanelGraph_SizeChanged.
      this.PanelGraph.SizeChanged += new System.EventHandler(this.PanelGraph_SizeChanged);
      // 
      // GroupAfter
      // 
      this.GroupAfter.Controls.Add(this.TextAfterInvest);
      this.GroupAfter.Controls.Add(this.LabelAfterInvest);
      this.GroupAfter.Controls.Add(this.TextAfterPayment);
      this.GroupAfter.Controls.Add(this.LabelAfterPayment);
      this.GroupAfter.Controls.Add(this.TextAfterBalance);
      this.GroupAfter.Controls.Add(this.TextAfterNet);
      this.GroupAfter.Controls.Add(this.TextAfterDue);
      this.GroupAfter.Controls.Add(this.TextAfterGross);
      this.GroupAfter.Controls.Add(this.LabelAfterGross);
      this.GroupAfter.Controls.Add(this.LabelAfterBalance);
      this.GroupAfter.Controls.Add(this.LabelAfterNote);
      this.GroupAfter.Controls.Add(this.LabelAfterNet);
      this.GroupAfter.Controls.Add(this.LabelAfterDue);
      this.GroupAfter.Controls.Add(this.PictureAfter);
      // GroupAfter starts 16 pixels right of GroupBefore's right edge at 336, and both groups are
      // 412 tall, the same as PanelGraph; neither group sets Anchor, so each keeps the default Top
      // and Left and does not resize with the panel.
      this.GroupAfter.Location = new System.Drawing.Point(352, 0);
      this.GroupAfter.Name = "GroupAfter";
      this.GroupAfter.Size = new System.Drawing.Size(336, 412);
      this.GroupAfter.TabIndex = 1;
      this.GroupAfter.TabStop = false;
      this.GroupAfter.Text = "After";
      // 
      // TextAfterInvest
      // 
      this.TextAfterInvest.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextAfterInvest.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextAfterInvest.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      // Rows step 16 pixels from y 312: gross 312, taxes 328, investment 344, payments 360,
      // discretionary 376, remaining 392; the last ends at 408, 4 pixels above the group's bottom
      // at 412.
      this.TextAfterInvest.Location = new System.Drawing.Point(208, 344);
      this.TextAfterInvest.Name = "TextAfterInvest";
      this.TextAfterInvest.Size = new System.Drawing.Size(88, 16);
      // TabIndex follows top-to-bottom order with caption before value: gross 2-3, taxes 4-5,
      // investment 6-7, payments 8-9, discretionary 10-11, remaining 12-13.
      this.TextAfterInvest.TabIndex = 7;
      this.TextAfterInvest.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // LabelAfterInvest
      // 
      this.LabelAfterInvest.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelAfterInvest.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      // The caption column starts at x 36 and is 172 wide, ending at 208 where the 88-wide value
      // column starts, so values end at 296.
      this.LabelAfterInvest.Location = new System.Drawing.Point(36, 344);
      this.LabelAfterInvest.Name = "LabelAfterInvest";
      this.LabelAfterInvest.Size = new System.Drawing.Size(172, 16);
      this.LabelAfterInvest.TabIndex = 6;
      this.LabelAfterInvest.Text = "Total Investment";
      // 
      // TextAfterPayment
      // 
      this.TextAfterPayment.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextAfterPayment.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextAfterPayment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextAfterPayment.Location = new System.Drawing.Point(208, 360);
      this.TextAfterPayment.Name = "TextAfterPayment";
      this.TextAfterPayment.Size = new System.Drawing.Size(88, 16);
      this.TextAfterPayment.TabIndex = 9;
      this.TextAfterPayment.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // LabelAfterPayment
      // 
      this.LabelAfterPayment.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelAfterPayment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelAfterPayment.Location = new System.Drawing.Point(36, 360);
      this.LabelAfterPayment.Name = "LabelAfterPayment";
      this.LabelAfterPayment.Size = new System.Drawing.Size(172, 16);
      this.LabelAfterPayment.TabIndex = 8;
      this.LabelAfterPayment.Text = "Total Mortgage Payments";
      // 
      // TextAfterBalance
      // 
      this.TextAfterBalance.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextAfterBalance.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextAfterBalance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextAfterBalance.Location = new System.Drawing.Point(208, 392);
      this.TextAfterBalance.Name = "TextAfterBalance";
      this.TextAfterBalance.Size = new System.Drawing.Size(88, 16);
      this.TextAfterBalance.TabIndex = 13;
      this.TextAfterBalance.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // TextAfterNet
      // 
      this.TextAfterNet.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextAfterNet.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextAfterNet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextAfterNet.Location = new System.Drawing.Point(208, 376);
      this.TextAfterNet.Name = "TextAfterNet";
      this.TextAfterNet.Size = new System.Drawing.Size(88, 16);
      this.TextAfterNet.TabIndex = 11;
      this.TextAfterNet.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // TextAfterDue
      // 
      this.TextAfterDue.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextAfterDue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextAfterDue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextAfterDue.Location = new System.Drawing.Point(208, 328);
      this.TextAfterDue.Name = "TextAfterDue";
      this.TextAfterDue.Size = new System.Drawing.Size(88, 16);
      this.TextAfterDue.TabIndex = 5;
      this.TextAfterDue.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // TextAfterGross
      // 
      this.TextAfterGross.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextAfterGross.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextAfterGross.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextAfterGross.Location = new System.Drawing.Point(208, 312);
      this.TextAfterGross.Name = "TextAfterGross";
      this.TextAfterGross.Size = new System.Drawing.Size(88, 16);
      this.TextAfterGross.TabIndex = 3;
      this.TextAfterGross.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // LabelAfterGross
      // 
      this.LabelAfterGross.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelAfterGross.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelAfterGross.Location = new System.Drawing.Point(36, 312);
      this.LabelAfterGross.Name = "LabelAfterGross";
      this.LabelAfterGross.Size = new System.Drawing.Size(172, 16);
      this.LabelAfterGross.TabIndex = 2;
      this.LabelAfterGross.Text = "Total Cash Flow";
      // 
      // LabelAfterBalance
      // 
      this.LabelAfterBalance.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelAfterBalance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelAfterBalance.Location = new System.Drawing.Point(36, 392);
      this.LabelAfterBalance.Name = "LabelAfterBalance";
      this.LabelAfterBalance.Size = new System.Drawing.Size(172, 16);
      this.LabelAfterBalance.TabIndex = 12;
      this.LabelAfterBalance.Text = "Remaining Assets";
      // 
      // LabelAfterNote
      // 
      this.LabelAfterNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelAfterNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      // The note covers y 16 to 32, and the picture begins at y 32 directly beneath it.
      this.LabelAfterNote.Location = new System.Drawing.Point(8, 16);
      this.LabelAfterNote.Name = "LabelAfterNote";
      this.LabelAfterNote.Size = new System.Drawing.Size(320, 16);
      this.LabelAfterNote.TabIndex = 0;
      this.LabelAfterNote.Text = "Click the graph to adjust the view";
      // 
      // LabelAfterNet
      // 
      this.LabelAfterNet.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelAfterNet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelAfterNet.Location = new System.Drawing.Point(36, 376);
      this.LabelAfterNet.Name = "LabelAfterNet";
      this.LabelAfterNet.Size = new System.Drawing.Size(172, 16);
      this.LabelAfterNet.TabIndex = 10;
      this.LabelAfterNet.Text = "Total Discretionary Income";
      // 
      // LabelAfterDue
      // 
      this.LabelAfterDue.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelAfterDue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelAfterDue.Location = new System.Drawing.Point(36, 328);
      this.LabelAfterDue.Name = "LabelAfterDue";
      this.LabelAfterDue.Size = new System.Drawing.Size(172, 16);
      this.LabelAfterDue.TabIndex = 4;
      this.LabelAfterDue.Text = "Total Taxes";
      // 
      // PictureAfter
      // 
      this.PictureAfter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      // The picture spans y 32 to 312, and 312 is the top of the first totals row; being anchored
      // on all four sides, it stretches to fill the space above the totals when the group resizes.
      this.PictureAfter.Location = new System.Drawing.Point(8, 32);
      this.PictureAfter.Name = "PictureAfter";
      this.PictureAfter.Size = new System.Drawing.Size(320, 280);
      // TabStop false keeps the picture out of the Tab sequence, so its TabIndex, also used by the
      // taxes caption, plays no part in keyboard navigation.
      this.PictureAfter.TabIndex = 4;
      this.PictureAfter.TabStop = false;
      // SizeChanged fires on any resize, including anchor stretching; MouseDown fires on any mouse
      // button press over the picture, with the position and button in MouseEventArgs.
      this.PictureAfter.SizeChanged += new System.EventHandler(this.PictureAfter_SizeChanged);
      this.PictureAfter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureAfter_MouseDown);
      // 
      // GroupBefore
      // 
      this.GroupBefore.Controls.Add(this.TextBeforeInvest);
      this.GroupBefore.Controls.Add(this.LabelBeforeInvest);
      this.GroupBefore.Controls.Add(this.TextBeforePayment);
      this.GroupBefore.Controls.Add(this.LabelBeforePayment);
      this.GroupBefore.Controls.Add(this.TextBeforeBalance);
      this.GroupBefore.Controls.Add(this.TextBeforeNet);
      this.GroupBefore.Controls.Add(this.TextBeforeDue);
      this.GroupBefore.Controls.Add(this.TextBeforeGross);
      this.GroupBefore.Controls.Add(this.LabelBeforeGross);
      this.GroupBefore.Controls.Add(this.LabelBeforeBalance);
      this.GroupBefore.Controls.Add(this.LabelBeforeNet);
      this.GroupBefore.Controls.Add(this.LabelBeforeDue);
      this.GroupBefore.Controls.Add(this.LabelBeforeNote);
      this.GroupBefore.Controls.Add(this.PictureBefore);
      // GroupBefore sits at the panel's origin, and GroupAfter sits 352 pixels to its right.
      this.GroupBefore.Location = new System.Drawing.Point(0, 0);
      this.GroupBefore.Name = "GroupBefore";
      this.GroupBefore.Size = new System.Drawing.Size(336, 412);
      this.GroupBefore.TabIndex = 0;
      this.GroupBefore.TabStop = false;
      this.GroupBefore.Text = "Before";
      // 
      // TextBeforeInvest
      // 
      this.TextBeforeInvest.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextBeforeInvest.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextBeforeInvest.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextBeforeInvest.Location = new System.Drawing.Point(208, 344);
      this.TextBeforeInvest.Name = "TextBeforeInvest";
      this.TextBeforeInvest.Size = new System.Drawing.Size(88, 16);
      this.TextBeforeInvest.TabIndex = 7;
      this.TextBeforeInvest.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // LabelBeforeInvest
      // 
      this.LabelBeforeInvest.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelBeforeInvest.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelBeforeInvest.Location = new System.Drawing.Point(36, 344);
      this.LabelBeforeInvest.Name = "LabelBeforeInvest";
      this.LabelBeforeInvest.Size = new System.Drawing.Size(172, 16);
      this.LabelBeforeInvest.TabIndex = 6;
      this.LabelBeforeInvest.Text = "Total Investment";
      // 
      // TextBeforePayment
      // 
      this.TextBeforePayment.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextBeforePayment.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextBeforePayment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextBeforePayment.Location = new System.Drawing.Point(208, 360);
      this.TextBeforePayment.Name = "TextBeforePayment";
      this.TextBeforePayment.Size = new System.Drawing.Size(88, 16);
      this.TextBeforePayment.TabIndex = 9;
      this.TextBeforePayment.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // LabelBeforePayment
      // 
      this.LabelBeforePayment.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelBeforePayment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelBeforePayment.Location = new System.Drawing.Point(36, 360);
      this.LabelBeforePayment.Name = "LabelBeforePayment";
      this.LabelBeforePayment.Size = new System.Drawing.Size(172, 16);
      this.LabelBeforePayment.TabIndex = 8;
      this.LabelBeforePayment.Text = "Total Mortgage Payments";
      // 
      // TextBeforeBalance
      // 
      this.TextBeforeBalance.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextBeforeBalance.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextBeforeBalance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextBeforeBalance.Location = new System.Drawing.Point(208, 392);
      this.TextBeforeBalance.Name = "TextBeforeBalance";
      this.TextBeforeBalance.Size = new System.Drawing.Size(88, 16);
      this.TextBeforeBalance.TabIndex = 13;
      this.TextBeforeBalance.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // TextBeforeNet
      // 
      this.TextBeforeNet.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextBeforeNet.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextBeforeNet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextBeforeNet.Location = new System.Drawing.Point(208, 376);
      this.TextBeforeNet.Name = "TextBeforeNet";
      this.TextBeforeNet.Size = new System.Drawing.Size(88, 16);
      this.TextBeforeNet.TabIndex = 11;
      this.TextBeforeNet.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // TextBeforeDue
      // 
      this.TextBeforeDue.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextBeforeDue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextBeforeDue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextBeforeDue.Location = new System.Drawing.Point(208, 328);
      this.TextBeforeDue.Name = "TextBeforeDue";
      this.TextBeforeDue.Size = new System.Drawing.Size(88, 16);
      this.TextBeforeDue.TabIndex = 5;
      this.TextBeforeDue.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // TextBeforeGross
      // 
      this.TextBeforeGross.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.TextBeforeGross.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TextBeforeGross.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextBeforeGross.Location = new System.Drawing.Point(208, 312);
      this.TextBeforeGross.Name = "TextBeforeGross";
      this.TextBeforeGross.Size = new System.Drawing.Size(88, 16);
      this.TextBeforeGross.TabIndex = 3;
      this.TextBeforeGross.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // LabelBeforeGross
      // 
      this.LabelBeforeGross.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelBeforeGross.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelBeforeGross.Location = new System.Drawing.Point(36, 312);
      this.LabelBeforeGross.Name = "LabelBeforeGross";
      this.LabelBeforeGross.Size = new System.Drawing.Size(172, 16);
      this.LabelBeforeGross.TabIndex = 2;
      this.LabelBeforeGross.Text = "Total Cash Flow";
      // 
      // LabelBeforeBalance
      // 
      this.LabelBeforeBalance.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelBeforeBalance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelBeforeBalance.Location = new System.Drawing.Point(36, 392);
      this.LabelBeforeBalance.Name = "LabelBeforeBalance";
      this.LabelBeforeBalance.Size = new System.Drawing.Size(172, 16);
      this.LabelBeforeBalance.TabIndex = 12;
      this.LabelBeforeBalance.Text = "Remaining Assets";
      // 
      // LabelBeforeNet
      // 
      this.LabelBeforeNet.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelBeforeNet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelBeforeNet.Location = new System.Drawing.Point(36, 376);
      this.LabelBeforeNet.Name = "LabelBeforeNet";
      this.LabelBeforeNet.Size = new System.Drawing.Size(172, 16);
      this.LabelBeforeNet.TabIndex = 10;
      this.LabelBeforeNet.Text = "Total Discretionary Income";
      // 
      // LabelBeforeDue
      // 
      this.LabelBeforeDue.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelBeforeDue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelBeforeDue.Location = new System.Drawing.Point(36, 328);
      this.LabelBeforeDue.Name = "LabelBeforeDue";
      this.LabelBeforeDue.Size = new System.Drawing.Size(172, 16);
      this.LabelBeforeDue.TabIndex = 4;
      this.LabelBeforeDue.Text = "Total Taxes";
      // 
      // LabelBeforeNote
      // 
      this.LabelBeforeNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelBeforeNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelBeforeNote.Location = new System.Drawing.Point(8, 16);
      this.LabelBeforeNote.Name = "LabelBeforeNote";
      this.LabelBeforeNote.Size = new System.Drawing.Size(320, 16);
      this.LabelBeforeNote.TabIndex = 0;
      this.LabelBeforeNote.Text = "Click the graph to adjust the view";
      // 
      // PictureBefore
      // 
      this.PictureBefore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.PictureBefore.Location = new System.Drawing.Point(8, 32);
      this.PictureBefore.Name = "PictureBefore";
      this.PictureBefore.Size = new System.Drawing.Size(320, 280);
      this.PictureBefore.TabIndex = 3;
      this.PictureBefore.TabStop = false;
      // Each picture has its own SizeChanged and MouseDown handlers, so the Before and After
      // graphs receive their resizes and clicks separately.
      this.PictureBefore.SizeChanged += new System.EventHandler(this.PictureBefore_SizeChanged);
      this.PictureBefore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBefore_MouseDown);
      // 
      // GroupConvert
      // 
      this.GroupConvert.Controls.Add(this.CheckMatch);
      this.GroupConvert.Controls.Add(this.GridConvert);
      this.GroupConvert.Controls.Add(this.PushRothDelete);
      this.GroupConvert.Controls.Add(this.PushRothEdit);
      this.GroupConvert.Controls.Add(this.PushRothAdd);
      // The conversions group spans x 12 to 700 and y 8 to 160, ending exactly where
      // PanelGraphView begins.
      this.GroupConvert.Location = new System.Drawing.Point(12, 8);
      this.GroupConvert.Name = "GroupConvert";
      this.GroupConvert.Size = new System.Drawing.Size(688, 152);
      this.GroupConvert.TabIndex = 0;
      this.GroupConvert.TabStop = false;
      this.GroupConvert.Text = "Conversions";
      // 
      // CheckMatch
      // 
      this.CheckMatch.Location = new System.Drawing.Point(12, 132);
      this.CheckMatch.Name = "CheckMatch";
      this.CheckMatch.Size = new System.Drawing.Size(340, 16);
      this.CheckMatch.TabIndex = 4;
      this.CheckMatch.Text = "Match \"Before\" Discretionary Income";
      // CheckedChanged fires on both checking and unchecking, so the handler runs for each toggle.
      this.CheckMatch.CheckedChanged += new System.EventHandler(this.CheckMatch_CheckedChanged);
      // 
      // GridConvert
      // 
      this.GridConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      // These Library-specific settings turn off automatic selection, horizontal scrolling, grid
      // lines, effects, hot tracking and tips, keep vertical scrolling, and set heading and
      // footnote sizes to zero.
      this.GridConvert.AutoSelect = Library.LedgerAutoSelect.None;
      this.GridConvert.CanScrollH = false;
      this.GridConvert.CanScrollV = true;
      this.GridConvert.CellAlignX = Library.AlignX.LEFT;
      this.GridConvert.CellAlignY = Library.AlignY.TOP;
      this.GridConvert.Effects = false;
      // The 12-point font is set before FontChanged is subscribed, so this initial font does not
      // invoke GridConvert_FontChanged.
      this.GridConvert.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.GridConvert.FootnoteSize = 0;
      this.GridConvert.GridLines = Library.LedgerGridLines.None;
      this.GridConvert.HeadingSize = 0;
      this.GridConvert.HotTracking = false;
      this.GridConvert.Location = new System.Drawing.Point(8, 16);
      this.GridConvert.Name = "GridConvert";
      // Both selection coordinates start at -1, alongside AutoSelect set to None.
      this.GridConvert.SelectedX = -1;
      this.GridConvert.SelectedY = -1;
      // The grid spans x 8 to 608, which leaves an 8-pixel gap before the button column at 616.
      this.GridConvert.Size = new System.Drawing.Size(600, 112);
      this.GridConvert.TabIndex = 0;
      // TabStop false keeps the grid out of the Tab sequence; the Add, Edit and Delete buttons
      // take TabIndex 1 to 3 and the checkbox 4.
      this.GridConvert.TabStop = false;
      this.GridConvert.TipActive = false;
      this.GridConvert.FontChanged += new System.EventHandler(this.GridConvert_FontChanged);
      // DoubleClick passes plain EventArgs, so the handler receives no mouse position from this
      // event.
      this.GridConvert.DoubleClick += new System.EventHandler(this.GridConvert_DoubleClick);
      // 
      // PushRothDelete
      // 
      this.PushRothDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      // Buttons stack at y 32, 60 and 88 in 28-pixel steps (24 tall plus a 4-pixel gap): Add on
      // top, then Edit, then Delete, with tab order 1, 2, 3 matching.
      this.PushRothDelete.Location = new System.Drawing.Point(616, 88);
      this.PushRothDelete.Name = "PushRothDelete";
      this.PushRothDelete.Size = new System.Drawing.Size(64, 24);
      this.PushRothDelete.TabIndex = 3;
      this.PushRothDelete.Text = "Delete";
      this.PushRothDelete.Click += new System.EventHandler(this.PushRothDelete_Click);
      // 
      // PushRothEdit
      // 
      this.PushRothEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.PushRothEdit.Location = new System.Drawing.Point(616, 60);
      this.PushRothEdit.Name = "PushRothEdit";
      this.PushRothEdit.Size = new System.Drawing.Size(64, 24);
      this.PushRothEdit.TabIndex = 2;
      this.PushRothEdit.Text = "Edit";
      this.PushRothEdit.Click += new System.EventHandler(this.PushRothEdit_Click);
      // 
      // PushRothAdd
      // 
      this.PushRothAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.PushRothAdd.Location = new System.Drawing.Point(616, 32);
      this.PushRothAdd.Name = "PushRothAdd";
      this.PushRothAdd.Size = new System.Drawing.Size(64, 24);
      this.PushRothAdd.TabIndex = 1;
      this.PushRothAdd.Text = "Add";
      this.PushRothAdd.Click += new System.EventHandler(this.PushRothAdd_Click);
      // 
      // PageGraph
      // 
      this.PageGraph.Controls.Add(this.PictureGraph);
      this.PageGraph.Controls.Add(this.LabelGraphText);
      this.PageGraph.Controls.Add(this.GroupGraph);
      this.PageGraph.Controls.Add(this.LabelGraphNote);
      this.PageGraph.Location = new System.Drawing.Point(4, 22);
      this.PageGraph.Name = "PageGraph";
      this.PageGraph.Size = new System.Drawing.Size(716, 633);
      this.PageGraph.TabIndex = 4;
      this.PageGraph.Text = "Graph";
      // 
      // PictureGraph
      // 
      this.PictureGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      // The graph spans x 200 to 708 and y 32 to 627; 627 is also the bottom of LabelGraphText at
      // 76 + 551, so both columns end level.
      this.PictureGraph.Location = new System.Drawing.Point(200, 32);
      this.PictureGraph.Name = "PictureGraph";
      this.PictureGraph.Size = new System.Drawing.Size(508, 595);
      this.PictureGraph.TabIndex = 10;
      this.PictureGraph.TabStop = false;
      // This picture has its own SizeChanged and MouseDown handlers, separate from the Before and
      // After pictures on the Roth page.
      this.PictureGraph.SizeChanged += new System.EventHandler(this.PictureGraph_SizeChanged);
      this.PictureGraph.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureGraph_MouseDown);
      // 
      // LabelGraphText
      // 
      this.LabelGraphText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      // Anchored Top, Bottom and Left, this label grows taller with the page but keeps its 184
      // width, spanning x 8 to 192, 8 pixels before the graph at 200.
      this.LabelGraphText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      // The label starts at y 76, 8 pixels below GroupGraph's bottom at 8 + 60 = 68.
      this.LabelGraphText.Location = new System.Drawing.Point(8, 76);
      this.LabelGraphText.Name = "LabelGraphText";
      this.LabelGraphText.Size = new System.Drawing.Size(184, 551);
      this.LabelGraphText.TabIndex = 1;
      // 
      // GroupGraph
      // 
      this.GroupGraph.Controls.Add(this.RadioGraph1);
      this.GroupGraph.Controls.Add(this.RadioGraph0);
      this.GroupGraph.Location = new System.Drawing.Point(8, 8);
      this.GroupGraph.Name = "GroupGraph";
      this.GroupGraph.Size = new System.Drawing.Size(184, 60);
      this.GroupGraph.TabIndex = 0;
      this.GroupGraph.TabStop = false;
      this.GroupGraph.Text = "Graph";
      // 
      // RadioGraph1
      // 
      this.RadioGraph1.Location = new System.Drawing.Point(8, 36);
      this.RadioGraph1.Name = "RadioGraph1";
      this.RadioGraph1.Size = new System.Drawing.Size(168, 16);
      this.RadioGraph1.TabIndex = 1;
      // Tag carries a string that a handler can read back from the sender alongside the caption in
      // Text.
      this.RadioGraph1.Tag = "Graph1Tag";
      this.RadioGraph1.Text = "Graph 1 Name";
      this.RadioGraph1.CheckedChanged += new System.EventHandler(this.RadioGraph1_CheckedChanged);
      // 
      // RadioGraph0
      // 
      this.RadioGraph0.Location = new System.Drawing.Point(8, 20);
      this.RadioGraph0.Name = "RadioGraph0";
      this.RadioGraph0.Size = new System.Drawing.Size(168, 16);
      this.RadioGraph0.TabIndex = 0;
      this.RadioGraph0.Tag = "Graph0Tag";
      this.RadioGraph0.Text = "Graph 0 Name";
      // Each button has its own handler, and both fire when the check moves from one to the other.
      this.RadioGraph0.CheckedChanged += new System.EventHandler(this.RadioGraph0_CheckedChanged);
      // 
      // LabelGraphNote
      // 
      this.LabelGraphNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      // The note is anchored Top, Left and Right, and its x 200 and width 508 match the graph
      // below it, so the two stay aligned as the page widens.
      this.LabelGraphNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelGraphNote.Location = new System.Drawing.Point(200, 8);
      this.LabelGraphNote.Name = "LabelGraphNote";
      this.LabelGraphNote.Size = new System.Drawing.Size(508, 20);
      this.LabelGraphNote.TabIndex = 2;
      this.LabelGraphNote.Text = "Click the graph to adjust the view";
      // 
      // PagePreview
      // 
      this.PagePreview.Controls.Add(this.PreviewPrint);
      this.PagePreview.Controls.Add(this.PushPDF);
      this.PagePreview.Controls.Add(this.PushPrint);
      this.PagePreview.Controls.Add(this.LabelPrinter);
      this.PagePreview.Controls.Add(this.DropPrinter);
      this.PagePreview.Controls.Add(this.GroupPrint);
      this.PagePreview.Location = new System.Drawing.Point(4, 22);
      this.PagePreview.Name = "PagePreview";
    }
  }
}
