/*
 * Part of the RothForm partial class that moves values between form controls and the data packets,
 * and keeps dependent controls consistent with one another. PullDataIn rebuilds DataIn from the
 * input tabs and checks the filing status against the spouse and dependent settings. The two
 * print-option methods copy page choices and the printer between DataOptPrint and the controls.
 * The graph helpers enable radio buttons by graph name, load graphs into Graph objects and draw
 * them into picture boxes. The presentation helpers, the caption builder and the Resolve methods
 * react to control changes by enabling panels and resetting or defaulting the fields and packets
 * behind them.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Security.Principal;


using Microsoft.Win32;

using Library;

namespace RothForm {
   public partial class RothForm : Library.BaseForm {

      /// <summary>
      /// DataIn is reset first so no entry from an earlier pull survives, then filled by the Read
      /// helpers, the tax fields and the match option. When mute is true every validation is
      /// skipped and the selected status index is stored as it is, valid or not.
      /// </summary>
      void PullDataIn(bool mute) {
         DataIn.Reset ();
            
         ReadCommon (DataIn, mute);
         ReadSpouse (DataIn, mute);
         ReadDependent (DataIn, mute);
         ReadIncome (DataIn, mute);
         // Status rule: with a spouse the index must be 1 or 2; without a spouse it must be 0 when
         // there are no dependents and 3 when there are. For example, a spouse checked with status
         // 0 throws a message naming the texts of items 1 and 2.
         int status;
         status = DropTaxStatus.SelectedIndex;
         if (CheckHasSpouse.Checked) {
            if (status != 1 && status != 2) {
               if (!mute) {
                  string v = DropTaxStatus.Items [1].ToString ();
                  string s = DropTaxStatus.Items [2].ToString ();
                  // The Validation carries DropTaxStatus along with the message, so the error is
                  // tied to the status list.
                  throw new Library.Validation ("The filing status must be \"" + v + "\" or \"" + s + "\"", DropTaxStatus);
               }
            }
         } else {
            // The dependent count alone chooses between index 0 and index 3 once there is no
            // spouse.
            if (list_depend.Count == 0) {
               if (status != 0) {
                  if (!mute) {
                     string v = DropTaxStatus.Items [0].ToString ();
                     throw new Library.Validation ("The filing status must be \"" + v + "\"", DropTaxStatus);
                  }
               }
            } else {
               if (status != 3) {
                  if (!mute) {
                     string v = DropTaxStatus.Items [3].ToString ();
                     throw new Library.Validation ("The filing status must be \"" + v + "\"", DropTaxStatus);
                  }
               }
            }
         }

         // This is stored after the checks, so when mute is true an index that breaks the rule
         // still reaches DataIn.
         DataIn ["TaxStatus"] = status;
         DataIn ["CanDeduct"] = CheckTaxDeduct.Checked;
         // DataIn gets no TaxDeduct entry at all while the deduction panel is disabled. The reset
         // at the top means none is left over from a previous pull either.
         if (PanelTaxDeduct.Enabled) {
            DataIn ["TaxDeduct"] = TextForm.GetDecimal (TextTaxDeduct.Text);
         }
         DataIn ["TaxInflation"] = TextForm.GetDecimal (TextTaxInflation.Text);
         DataIn ["TaxBumpRate"] = TextForm.GetDecimal (TextTaxBumpRate.Text);
         // SelectedItem is stored as an object and is null when nothing is selected in the year
         // list.
         DataIn ["TaxBumpYear"] = DropTaxBumpYear.SelectedItem;

         ReadAccount (DataIn, mute);
         ReadResidence (DataIn, mute);
         ReadRoth (DataIn, mute);
         ReadDesired (DataIn, mute);

         // options
         DataIn ["MatchIncome"] = CheckMatch.Checked;
      }

      /// <summary>
      /// Any nonzero stored page value checks its box and only 0 clears it.
      /// </summary>
      void PushDataOptPrint () {
         if (DataOptPrint.GetInt32 ("PageCover") == 0) {
            CheckPrintCover.Checked = false;
         } else {
            CheckPrintCover.Checked = true;
         }
         if (DataOptPrint.GetInt32 ("PageDisclosure") == 0) {
            CheckPrintDisclosure.Checked = false;
         } else {
            CheckPrintDisclosure.Checked = true;
         }
         if (DataOptPrint.GetInt32 ("PageReport") == 0) {
            CheckPrintReport.Checked = false;
         } else {
            CheckPrintReport.Checked = true;
         }
         if (DataOptPrint.GetInt32 ("PageLedger") == 0) {
            CheckPrintLedger.Checked = false;
         } else {
            CheckPrintLedger.Checked = true;
         }
         if (DataOptPrint.GetInt32 ("PageDetail") == 0) {
            CheckPrintDetail.Checked = false;
         } else {
            CheckPrintDetail.Checked = true;
         }
         // The default printer is selected first. A case-insensitive match on the stored printer
         // name then replaces it, so an unknown or empty stored name leaves the default selected.
         if (DropPrinter.Enabled) {
            DropPrinter.SelectedItem = TheCanvas.DefaultPrinter;
            string printer = DataOptPrint.GetString ("Printer");
            int N = DropPrinter.Items.Count;
            for (int i = 0; i < N; i++) {
               if (string.Compare ((string)DropPrinter.Items [i], printer, true) == 0) {
                  DropPrinter.SelectedIndex = i;
                  break;
               }
            }
         }
      }

      /// <summary>
      /// DataOptPrint is reset, so it ends up holding only the five page flags (1 or 0), the
      /// layouts of the current graphs and, when the list is enabled, the printer.
      /// </summary>
      void PullDataOptPrint (bool mute) {
         DataOptPrint.Reset ();

         if (CheckPrintCover.Checked) {
            DataOptPrint ["PageCover"] = 1;
         } else {
            DataOptPrint ["PageCover"] = 0;
         }
         if (CheckPrintDisclosure.Checked) {
            DataOptPrint ["PageDisclosure"] = 1;
         } else {
            DataOptPrint ["PageDisclosure"] = 0;
         }
         if (CheckPrintReport.Checked) {
            DataOptPrint ["PageReport"] = 1;
         } else {
            DataOptPrint ["PageReport"] = 0;
         }
         if (CheckPrintLedger.Checked) {
            DataOptPrint ["PageLedger"] = 1;
         } else {
            DataOptPrint ["PageLedger"] = 0;
         }
         if (CheckPrintDetail.Checked) {
            DataOptPrint ["PageDetail"] = 1;
         } else {
            DataOptPrint ["PageDetail"] = 0;
         }
         // GraphList is comma separated and is split without trimming. For example,
         // "IncomeBefore,IncomeAfter" copies the Init tokens LayoutIncomeBefore and
         // LayoutIncomeAfter. An empty list copies no layout.
         string glist = DataOut.GetString ("GraphList");
         if (glist.Length > 0) {
            string[] gname = glist.Split (',');
            foreach (string g in gname) {
               DataOptPrint ["Layout" + g] = Init.GetString ("Layout" + g);
            }
         }

         // The printer is written only when its list is enabled, which matches the check in
         // PushDataOptPrint.
         if (DropPrinter.Enabled) {
            DataOptPrint ["Printer"] = (string)DropPrinter.SelectedItem;
         }
      }

      /// <summary>
      /// Return the list of RadioButtons used as graph controls
      /// </summary>
      ArrayList GraphControl () {
         // The order added here is the order GraphNameSet falls back through when no named graph
         // can be selected.
         ArrayList list = new ArrayList ();
         list.Add (RadioGraph0);
         list.Add (RadioGraph1);
         return list;
      }

      /// <summary>
      /// Get the name of the selected graph control
      /// </summary>
      string GraphNameGet (ArrayList control) {
         // Returns the Tag of the first checked radio, or the empty string when none is checked.
         int n, N = control.Count;
         string graph = string.Empty;
         for (n = 0; n < N; n++) {
            RadioButton radio = (RadioButton)control [n];
            if (radio.Checked) {
               graph = (string)radio.Tag;
               break;
            }
         }
         return graph;
      }

      /// <summary>
      /// Set the selected graph control from the given graph name
      /// </summary>
      void GraphNameSet (ArrayList control, string g) {
         // Tags are compared without regard to case. A match on a disabled radio breaks out with
         // missing still true, so the first enabled radio is chosen instead. If no radio is
         // enabled, nothing ends up checked.
         int n, N = control.Count;

         // maybe select one of the available graphs
         bool missing = true;
         N = control.Count;
         if (g.Length > 0) {
            for (n = 0; n < N; n++) {
               RadioButton radio = (RadioButton)control [n];
               if (string.Compare ((string)radio.Tag, g, true) == 0) {
                  if (!radio.Enabled) {
                     break;
                  }
                  radio.Checked = true;
                  missing = false;
                  break;
               }
            }
         }

         // select the first available graph
         if (missing) {
            for (n = 0; n < N; n++) {
               RadioButton radio = (RadioButton)control [n];
               if (radio.Enabled) {
                  radio.Checked = true;
                  break;
               }
            }
         }
      }

      /// <summary>
      /// Set which graph controls are available
      /// </summary>
      void GraphNameList (string[] gname) {
         // The current choice is read before every radio is unchecked. Only radios whose Tag
         // appears in gname (ignoring case) are enabled, and then GraphNameSet restores that
         // choice or falls back to the first enabled radio. A graph that has become disabled
         // therefore cannot stay checked.
         int n, N, i, I;
         ArrayList control = GraphControl ();
         string g = GraphNameGet (control);
         N = control.Count;
         for (n = 0; n < N; n++) {
            RadioButton radio = (RadioButton)control [n];
            radio.Checked = false;
            // A radio whose tag is missing from gname is disabled.
            bool missing = true;
            I = gname.Length;
            for (i = 0; i < I; i++) {
               if (string.Compare ((string)radio.Tag, gname [i], true) == 0) {
                  missing = false;
                  break;
               }
            }
            if (missing) {
               radio.Enabled = false;
            } else {
               radio.Enabled = true;
            }
         }
         GraphNameSet (control, g);
      }

      /// <summary>
      /// Invoke a graph library
      /// </summary>
      void GraphInvoke (string g, Graph the_graph) {
         // Same as the three-argument form with no extra graph data.
         GraphInvoke (g, the_graph, null);
      }

      /// <summary>
      /// Invoke a graph library
      /// </summary>
      void GraphInvoke (string g, Graph the_graph, Packet data_graph) {
         // DataOptGraph is cleared on every call, so options from one graph never carry into the
         // next. The layout comes from the Init token "Layout" plus the graph name, which is the
         // token InitBefore and InitAfter write. data_graph is imported after these defaults are
         // set.
         DataOptGraph.Reset ();
         DataOptGraph ["Graph"] = g;
         DataOptGraph ["Layout"] = Init.GetString ("Layout" + g);
         DataOptGraph ["Theme"] = 0;
         if (data_graph != null) {
            DataOptGraph.Import (data_graph);
         }
         this.Cursor = Cursors.WaitCursor;
         // In AT_ANGELS proxy mode the graph is built through the service, using the URL, timeout,
         // gate and key. Otherwise RothGraph is loaded from RPath. Both paths get the same person,
         // input, output and option packets.
         if (p_mode == ProxyMode.AT_ANGELS) {
            BaseGraphLoad.Service (this, p_setup, ServiceURL, ServiceTimeout, ServiceGate, ServiceKey, "RothGraph", 
                                     DataPerson, DataIn, DataOut, DataOptGraph, the_graph);
         } else {
            BaseGraphLoad.Invoke (RPath, "RothGraph", 
                                  DataPerson, DataIn, DataOut, DataOptGraph, the_graph);
         }
         this.Cursor = Cursors.Default;
      }

      /// <summary>
      /// Dispose of the graph displayed in the picture control
      /// </summary>
      void GraphDispose (PictureBox the_control) {
         // The bitmap is disposed before the reference is cleared, and the null check lets this
         // run on an empty picture box.
         if (the_control.Image != null) {
            the_control.Image.Dispose ();
            the_control.Image = null;
         }
      }

      /// <summary>
      /// Display the given graph in the given picture control
      /// </summary>
      void GraphDisplay (PictureBox the_control, Graph the_graph) {
         // The largest 4:3 area that fits the control is used, with integer division. For example,
         // 400x200 gives 200*4/3 = 266, and 400 > 266 so the size is 266x200. A 300x300 control
         // gives h = 300*3/4 = 225, so the size is 300x225.
         int w = the_control.Size.Width;
         int h = the_control.Size.Height;
         if (w > (h * 4 / 3)) {
            w = h * 4 / 3;
         } else {
            h = w * 3 / 4;
         }
         this.Cursor = Cursors.WaitCursor;
         // The old image is released before a new bitmap is drawn, so at most one bitmap is held
         // per control.
         GraphDispose (the_control);
         Bitmap b = the_graph.Draw (w, h);
         // The caption is drawn only when Tag holds a boxed true and Description is not empty. The
         // font height is 4% of the bitmap height and the text top sits at 92.5%, so h = 200 gives
         // 8-pixel text at y = 185, centered across the width.
         if (the_graph.Tag is bool && (bool)the_graph.Tag && the_graph.Description.Length > 0) {
            Graphics gr = Graphics.FromImage (b);
            gr.SmoothingMode = SmoothingMode.HighQuality;
            gr.InterpolationMode = InterpolationMode.High;
            gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Font font = new Font ("Microsoft Sans Serif", (float)(h * 0.04), FontStyle.Regular, GraphicsUnit.Pixel);
            Size ss = gr.MeasureString (the_graph.Description, font).ToSize ();
            Point loc = Point.Empty;
            loc.X = (w - ss.Width) / 2;
            loc.Y = (int)(h * 0.925f);
            gr.DrawString (the_graph.Description, font, Brushes.White, loc.X, loc.Y);
            // The font and Graphics are disposed here, while the bitmap passes to the picture box
            // and is later freed by GraphDispose.
            font.Dispose ();
            gr.Dispose ();
         }
         the_control.Image = b;
         this.Cursor = Cursors.Default;
      }



      /// <summary>
      /// Both graphs are loaded before GraphUtil.SyncRow receives them as a pair, so the sync call
      /// must stay after both invokes.
      /// </summary>
      void DoGraphIncome () {
         GraphInvoke ("IncomeBefore", GraphIncomeBefore);
         GraphInvoke ("IncomeAfter", GraphIncomeAfter);
         GraphUtil.SyncRow (GraphIncomeBefore, GraphIncomeAfter);
      }

      void DoGraphBalance () {
         GraphInvoke ("BalanceBefore", GraphBalanceBefore);
         GraphInvoke ("BalanceAfter", GraphBalanceAfter);
         GraphUtil.SyncRow (GraphBalanceBefore, GraphBalanceAfter);
      }

      void DoGraphTax () {
         // Both tax graphs receive the same packet, holding the slider's age at index 0, and
         // GraphUtil.SyncScale runs only after both are loaded.
         Packet data_graph = new Packet ();
         data_graph ["Age", 0] = TrackGraphTax.Value;
         GraphInvoke ("TaxBefore", GraphTaxBefore, data_graph);
         GraphInvoke ("TaxAfter", GraphTaxAfter, data_graph);
         GraphUtil.SyncScale (GraphTaxBefore, GraphTaxAfter);
      }

      void ShowGraph () {
         ShowBefore ();
         ShowAfter ();
      }

      void ShowBefore () {
         GraphDisplay (PictureBefore, ViewBefore);
      }

      void ShowAfter () {
         GraphDisplay (PictureAfter, ViewAfter);
      }

      void InitBefore () {
         // ViewGraph 0, 1 and 2 select the income, balance and tax graph. The current layout is
         // saved under the same Init token that GraphInvoke reads, and any other value saves
         // nothing.
         switch (ViewGraph) {
         case 0:
            Init.TokenSet ("LayoutIncomeBefore", GraphIncomeBefore.Layout);
            break;
         case 1:
            Init.TokenSet ("LayoutBalanceBefore", GraphBalanceBefore.Layout);
            break;
         case 2:
            Init.TokenSet ("LayoutTaxBefore", GraphTaxBefore.Layout);
            break;
         }
      }

      void InitAfter () {
         // Mirrors InitBefore for the after graphs.
         switch (ViewGraph) {
         case 0:
            Init.TokenSet ("LayoutIncomeAfter", GraphIncomeAfter.Layout);
            break;
         case 1:
            Init.TokenSet ("LayoutBalanceAfter", GraphBalanceAfter.Layout);
            break;
         case 2:
            Init.TokenSet ("LayoutTaxAfter", GraphTaxAfter.Layout);
            break;
         }
      }

      ArrayList PresentControl () {
         ArrayList list = new ArrayList ();
         list.Add (RadioPresent0);
         list.Add (RadioPresent1);
         return list;
      }

      /// <summary>
      /// A radio is shown only when the file RPath + Tag + ".NETPresent" exists. Shown radios are
      /// stacked downward from the first radio's original bounds, one height apart, and take their
      /// text from PreShow.GetTitle on that file. Hidden radios get empty bounds, which
      /// PresentNameList later relies on to skip them. With no file found, the presentation tab is
      /// removed; otherwise the first shown radio is selected.
      /// </summary>
      void PresentSetup () {
         int present_count, i, I;
         ArrayList present_control = PresentControl ();
         Rectangle rect = ((RadioButton)present_control [0]).Bounds;
         present_count = 0;
         I = present_control.Count;
         for (i = 0; i < I; i++) {
            RadioButton rbut = (RadioButton)present_control [i];
            string p = RPath + (string)rbut.Tag + ".NETPresent";
            bool found = File.Exists (p);
            if (found) {
               present_count++;
               rbut.Bounds = rect;
               rbut.Visible = true;
               rbut.Enabled = true;
               rbut.Text = PreShow.GetTitle (p);
               rect.Offset (0, rect.Height);
            } else {
               rbut.Enabled = false;
               rbut.Visible = false;
               rbut.Bounds = Rectangle.Empty;
            }
            TheSizer.Reset (rbut);
         }
         if (present_count == 0) {
            TabMain.TabPages.Remove (PagePresent);
         } else {
            PresentNameSet (present_control, string.Empty);
         }
      }

      /// <summary>
      /// Get the name of the selected presentation control
      /// </summary>
      string PresentNameGet (ArrayList control) {
         // Returns the Tag of the first checked radio, or the empty string when none is checked.
         int n, N = control.Count;
         string pname = string.Empty;
         for (n = 0; n < N; n++) {
            RadioButton radio = (RadioButton)control [n];
            if (radio.Checked) {
               pname = (string)radio.Tag;
               break;
            }
         }
         return pname;
      }

      /// <summary>
      /// Set the selected presentation control from the given presentation name
      /// </summary>
      void PresentNameSet (ArrayList control, string p) {
         // Unlike GraphNameSet, a disabled radio with a matching Tag is passed over and the search
         // goes on, before falling back to the first enabled radio.
         int n, N = control.Count;

         // maybe select one of the available presentations
         bool found = false;
         N = control.Count;
         if (p.Length > 0) {
            for (n = 0; n < N; n++) {
               RadioButton radio = (RadioButton)control [n];
               if (radio.Enabled && string.Compare ((string)radio.Tag, p, true) == 0) {
                  radio.Checked = true;
                  found = true;
                  break;
               }
            }
         }

         // select the first available presentation
         if (!found) {
            for (n = 0; n < N; n++) {
               RadioButton radio = (RadioButton)control [n];
               if (radio.Enabled) {
                  radio.Checked = true;
                  break;
               }
            }
         }
      }

      /// <summary>
      /// Set which presentation controls are available
      /// </summary>
      void PresentNameList (string[] pname) {
         // Radios with empty bounds were hidden by PresentSetup and are left untouched, so they
         // stay disabled whatever pname holds. Each shown radio is unchecked and then enabled only
         // if its Tag is in pname (ignoring case), after which the earlier choice is restored
         // where possible.
         int n, N, i, I;
         ArrayList control = PresentControl ();
         string p = PresentNameGet (control);
         N = control.Count;
         for (n = 0; n < N; n++) {
            RadioButton radio = (RadioButton)control [n];
            if (!radio.Bounds.IsEmpty) {
               radio.Checked = false;
               bool found = false;
               I = pname.Length;
               for (i = 0; i < I; i++) {
                  if (string.Compare ((string)radio.Tag, pname [i], true) == 0) {
                     found = true;
                     break;
                  }
               }
               radio.Enabled = found;
            }
         }
         PresentNameSet (control, p);
      }

      /// <summary>
      /// Construct the form caption from components
      /// </summary>
      void SetCaption () {
         // An optional stamp and a space come first, then the product name, and the edition suffix
         // is added only for the COMPANY and INDIVIDUAL modes. For example, stamp S, product P,
         // company C and COMPANY mode give "S P - C Edition"; with no stamp there is no leading
         // space.
         string caption = string.Empty;
         if (BetaRelease.TestValue ("StampInput")) {
            caption += BetaRelease.GetString ("StampInput");
         }
         if (caption.Length > 0) {
            caption += " ";
         }
         caption += NameProduct;
         switch (Mode) {
         case BaseFormMode.COMPANY:
         case BaseFormMode.INDIVIDUAL:
            caption += " - " + NameCompany + " Edition";
            break;
         }
         this.Text = caption;
      }

      void EventNewAge () {
         // The start age follows the client's last age and the stop age is always reset to 100.
         AgeStart = TheAge.AgeLast;
         AgeStop = 100;
      }

      void EventNewState () {
      }

      void EventNewPool () {
      }

      void ResolveBroker () {
         if (CheckTaxAdvisor.Checked) {
            TextBrokerName.Text = string.Empty;
            TextBrokerAddress.Text = string.Empty;
            TextBrokerCity.Text = string.Empty;
            DropBrokerState.SelectedIndex = -1;
            TextBrokerZip.Text = string.Empty;
            TextBrokerPhone.Text = string.Empty;
            GroupBroker.Enabled = false;
         } else {
            GroupBroker.Enabled = true;
            DropBrokerState.SelectedItem = TheState.GetStateItem (DropBrokerState, TheState.Default);
         }
      }

      /// <summary>
      /// When enabled is true the date picker drives the age; when false the typed age is used and
      /// the picker shows blanks. Nothing happens unless the enabled state of either control
      /// actually changes. EventNewAge runs only when TheAge.Changed reports a new age.
      /// </summary>
      void ResolveClientDOB (bool enabled) {
         bool dob_enabled = enabled, age_enabled = !enabled;
         if (DateClientDOB.Enabled != dob_enabled || TextClientAge.Enabled != age_enabled) {
            DateClientDOB.Enabled = dob_enabled;
            TextClientAge.Enabled = age_enabled;
            if (!enabled) {
               // age only
               DateClientDOB.CustomFormat = "          ";
               if (TheAge.Changed (TextForm.GetInt32 (TextClientAge.Text))) {

                  EventNewAge ();
               }
            } else {
               // dob & age
               DateClientDOB.CustomFormat = "MM/dd/yyyy";
               if (TheAge.Changed (DateClientDOB.Value)) {
                  TextClientAge.Text = TextForm.SetInteger (TheAge.AgeLast);

                  EventNewAge ();
               }
            }
         }
      }

      /// <summary>
      /// Turning the date on recomputes the spouse age from it at once. Turning it off blanks the
      /// picker but keeps the typed age.
      /// </summary>
      void ResolveSpouseDOB () {
         if (CheckSpouseDOB.Checked) {
            TextSpouseAge.Enabled = false;
            DateSpouseDOB.Enabled = true;
            DateSpouseDOB.CustomFormat = "MM/dd/yyyy";
            ResolveSpouseAge ();
         } else {
            DateSpouseDOB.CustomFormat = "          ";
            DateSpouseDOB.Enabled = false;
            TextSpouseAge.Enabled = true;
         }
      }

      void ResolveSpouseAge () {
         DateTime date_from = DateTime.Today;
         DateTime date_DOB = DateSpouseDOB.Value;
         // The age is counted as of today, so the same date of birth can give a different age on a
         // later day.
         int age = PersonAge.CalcAgeLast (date_DOB, date_from);
         TextSpouseAge.Text = TextForm.SetInteger (age);
      }

      void ResolveHasSpouse () {
         // All spouse fields, spouse_quiz and the spouse income packets are cleared on every call,
         // checked or not. Each income checkbox is cleared before its Resolve method runs, so that
         // method takes its reset-and-disable branch.
         TextSpouseNameFirst.Text = string.Empty;
         TextSpouseNameMiddle.Text = string.Empty;
         TextSpouseNameLast.Text = string.Empty;
         CheckSpouseDOB.Checked = false;
         DateSpouseDOB.CustomFormat = "          ";
         DateSpouseDOB.Enabled = false;
         DateSpouseDOB.Value = DateTime.Today;
         TextSpouseAge.Enabled = true;
         TextSpouseAge.Text = string.Empty;
         TextSpouseDeath.Text = string.Empty;
         spouse_quiz = new Packet ();
         RadioSpouseSexMale.Checked = false;
         RadioSpouseSexFemale.Checked = false;
         CheckSpouseSecurity.Checked = false;
         ResolveHasSpouseSecurity ();
         CheckSpouseBenefit.Checked = false;
         ResolveHasSpouseBenefit ();
         CheckSpouseSalary.Checked = false;
         ResolveHasSpouseSalary ();
         CheckSpouseAnnuity.Checked = false;
         ResolveHasSpouseAnnuity ();
         CheckSpouseOther.Checked = false;
         ResolveHasSpouseOther ();
         // A new spouse starts with ages of 0 and the sex opposite to the client's. If the
         // client's male radio is not checked, which includes neither radio being checked, the
         // spouse is set to male.
         if (CheckHasSpouse.Checked) {
            PanelHasSpouse.Enabled = true;
            TextSpouseAge.Text = TextForm.SetInteger (0);
            TextSpouseDeath.Text = TextForm.SetInteger (0);
            if (RadioClientSexMale.Checked)
               RadioSpouseSexFemale.Checked = true;
            else
               RadioSpouseSexMale.Checked = true;
            GroupSpouseIncome.Enabled = true;
         } else {
            PanelHasSpouse.Enabled = false;
            GroupSpouseIncome.Enabled = false;
         }
      }

      /// <summary>
      /// Unchecking resets client_security, discarding what was entered, and checking again only
      /// re-enables the panel without restoring the data. Each client and spouse income method
      /// below follows this same pattern.
      /// </summary>
      void ResolveHasClientSecurity () {
         if (CheckClientSecurity.Checked) {
            PanelClientSecurity.Enabled = true;
         } else {
            client_security.Reset ();
            PanelClientSecurity.Enabled = false;
         }
      }

      void ResolveHasClientBenefit () {
         if (CheckClientBenefit.Checked) {
            PanelClientBenefit.Enabled = true;
         } else {
            client_benefit.Reset ();
            PanelClientBenefit.Enabled = false;
         }
      }

      void ResolveHasClientSalary () {
         if (CheckClientSalary.Checked) {
            PanelClientSalary.Enabled = true;
         } else {
            client_salary.Reset ();
            PanelClientSalary.Enabled = false;
         }
      }

      void ResolveHasClientAnnuity () {
         if (CheckClientAnnuity.Checked) {
            PanelClientAnnuity.Enabled = true;
         } else {
            client_annuity.Reset ();
            PanelClientAnnuity.Enabled = false;
         }
      }

      void ResolveHasClientOther () {
         if (CheckClientOther.Checked) {
            PanelClientOther.Enabled = true;
         } else {
            client_other.Reset ();
            PanelClientOther.Enabled = false;
         }
      }

      void ResolveHasSpouseSecurity () {
         if (CheckSpouseSecurity.Checked) {
            PanelSpouseSecurity.Enabled = true;
         } else {
            spouse_security.Reset ();
            PanelSpouseSecurity.Enabled = false;
         }
      }

      void ResolveHasSpouseBenefit () {
         if (CheckSpouseBenefit.Checked) {
            PanelSpouseBenefit.Enabled = true;
         } else {
            spouse_benefit.Reset ();
            PanelSpouseBenefit.Enabled = false;
         }
      }

      void ResolveHasSpouseSalary () {
         if (CheckSpouseSalary.Checked) {
            PanelSpouseSalary.Enabled = true;
         } else {
            spouse_salary.Reset ();
            PanelSpouseSalary.Enabled = false;
         }
      }

      void ResolveHasSpouseAnnuity () {
         if (CheckSpouseAnnuity.Checked) {
            PanelSpouseAnnuity.Enabled = true;
         } else {
            spouse_annuity.Reset ();
            PanelSpouseAnnuity.Enabled = false;
         }
      }

      void ResolveHasSpouseOther () {
         if (CheckSpouseOther.Checked) {
            PanelSpouseOther.Enabled = true;
         } else {
            spouse_other.Reset ();
            PanelSpouseOther.Enabled = false;
         }
      }

      /// <summary>
      /// Checking puts $0 in the deduction box, overwriting any earlier amount. Unchecking blanks
      /// the box and disables the panel, and PullDataIn then writes no TaxDeduct.
      /// </summary>
      void ResolveCanDeduct () {
         if (CheckTaxDeduct.Checked) {
            PanelTaxDeduct.Enabled = true;
            TextTaxDeduct.Text = TextForm.SetDollar (0M, 0);
         } else {
            TextTaxDeduct.Text = string.Empty;
            PanelTaxDeduct.Enabled = false;
         }
      }

      /// <summary>
      /// Checking seeds a $0 value and a 0% rate shown to two decimals. Unchecking resets
      /// outlay_saving and blanks both boxes. The deposit, annuity, plan, Roth and stock methods
      /// follow this pattern, and some also seed a $0 cost.
      /// </summary>
      void ResolveHasSaving () {
         if (CheckSaving.Checked) {
            PanelSaving.Enabled = true;
            TextSavingValue.Text = TextForm.SetDollar (0M, 0);
            TextSavingRate.Text = TextForm.SetPercent (0M, 2);
         } else {
            outlay_saving.Reset ();
            TextSavingValue.Text = string.Empty;
            TextSavingRate.Text = string.Empty;
            PanelSaving.Enabled = false;
         }
      }

      void ResolveHasDeposit () {
         if (CheckDeposit.Checked) {
            PanelDeposit.Enabled = true;
            TextDepositValue.Text = TextForm.SetDollar (0M, 0);
            TextDepositRate.Text = TextForm.SetPercent (0M, 2);
         } else {
            outlay_deposit.Reset ();
            TextDepositValue.Text = string.Empty;
            TextDepositRate.Text = string.Empty;
            PanelDeposit.Enabled = false;
         }
      }

      void ResolveHasAnnuity () {
         if (CheckAnnuity.Checked) {
            PanelAnnuity.Enabled = true;
            TextAnnuityValue.Text = TextForm.SetDollar (0M, 0);
            TextAnnuityRate.Text = TextForm.SetPercent (0M, 2);
            TextAnnuityCost.Text = TextForm.SetDollar (0M, 0);
         } else {
            outlay_annuity.Reset ();
            TextAnnuityValue.Text = string.Empty;
            TextAnnuityRate.Text = string.Empty;
            TextAnnuityCost.Text = string.Empty;
            PanelAnnuity.Enabled = false;
         }
      }

      void ResolveHasPlan () {
         if (CheckPlan.Checked) {
            PanelPlan.Enabled = true;
            TextPlanValue.Text = TextForm.SetDollar (0M, 0);
            TextPlanRate.Text = TextForm.SetPercent (0M, 2);
            TextPlanCost.Text = TextForm.SetDollar (0M, 0);
         } else {
            outlay_plan.Reset ();
            TextPlanValue.Text = string.Empty;
            TextPlanRate.Text = string.Empty;
            TextPlanCost.Text = string.Empty;
            // The plan is the only outlay whose reinvest option is also cleared when it is turned
            // off.
            CheckPlanReinvest.Checked = false;
            PanelPlan.Enabled = false;
         }
      }

      void ResolveHasRoth () {
         if (CheckRoth.Checked) {
            PanelRoth.Enabled = true;
            TextRothValue.Text = TextForm.SetDollar (0M, 0);
            TextRothRate.Text = TextForm.SetPercent (0M, 2);
            TextRothCost.Text = TextForm.SetDollar (0M, 0);
         } else {
            outlay_roth.Reset ();
            TextRothValue.Text = string.Empty;
            TextRothRate.Text = string.Empty;
            TextRothCost.Text = string.Empty;
            PanelRoth.Enabled = false;
         }
      }

      void ResolveHasStock () {
         if (CheckStock.Checked) {
            PanelStock.Enabled = true;
            TextStockValue.Text = TextForm.SetDollar (0M, 0);
            TextStockRate.Text = TextForm.SetPercent (0M, 2);
            TextStockCost.Text = TextForm.SetDollar (0M, 0);
         } else {
            outlay_stock.Reset ();
            TextStockValue.Text = string.Empty;
            TextStockRate.Text = string.Empty;
            TextStockCost.Text = string.Empty;
            PanelStock.Enabled = false;
         }
      }
   }
}
