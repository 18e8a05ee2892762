/*
 * Keeps the form's input panels, grids and results in step with what the user has entered, and
 * runs the retirement calculation on demand. The Resolve methods switch the home, mortgage and
 * credit panels on or off as balances turn positive or return to zero, and they estimate payoff
 * counts. Sort and Fill pairs reorder list_depend and list_convert while tracking the selected
 * row, then redraw their grids. The View methods edit yearly streams through FormView. The Do
 * chain checks the input, calls "RothCalc" locally or remotely, and caches each stage in a Valid
 * flag, so a Show step reuses earlier work until those flags are cleared.
 */
using System;
using System.Text;
using System.Drawing;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows.Forms;
using Library;
namespace RothForm
{
    public partial class RothForm : BaseForm
    {
        /// <summary>
        /// Uses PanelHome.Enabled as the remembered state, so the fields are reset only when the
        /// home value crosses between zero and positive, not on every edit.
        /// </summary>
        private void ResolveHome()
        {
            bool check = TextForm.GetDouble(TextHomeValue.Text) > 0.0;
            if (PanelHome.Enabled != check)
            {
                if (check)
                {
                    // Opening the home section seeds every field with zero so the dependent
                    // Resolve calls start from a known value; those calls leave their own panels
                    // closed until a positive balance is entered.
                    PanelHome.Enabled = true;
                    TextHomeCost.Text = TextForm.SetDollar(0M, 0);
                    GroupMortgage.Enabled = true;
                    TextMortBalance.Text = TextForm.SetDollar(0M, 0);
                    TextMortRate.Text = TextForm.SetPercent(0M, 2);
                    ResolveMortgage();
                    GroupCredit.Enabled = true;
                    TextCreditBalance.Text = TextForm.SetDollar(0M, 0);
                    TextCreditRate.Text = TextForm.SetPercent(0M, 2);
                    ResolveCredit();
                }
                else
                {
                    // The order of steps matters here: each loan's fields are cleared and its
                    // Resolve method runs while its group is still enabled, so its payment panel
                    // is closed and cleared before the group itself is switched off.
                    TextHomeCost.Text = string.Empty;
                    PanelHome.Enabled = false;
                    TextMortBalance.Text = string.Empty;
                    TextMortRate.Text = string.Empty;
                    ResolveMortgage();
                    GroupMortgage.Enabled = false;
                    TextCreditBalance.Text = string.Empty;
                    TextCreditRate.Text = string.Empty;
                    ResolveCredit();
                    GroupCredit.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Works like ResolveHome one level down. A positive mortgage balance opens the payment
        /// panel and computes a count, and a balance that is no longer positive clears the payment
        /// and count and closes the panel.
        /// </summary>
        private void ResolveMortgage()
        {
            bool check = TextForm.GetDouble(TextMortBalance.Text) > 0.0;
            if (PanelMortgage.Enabled != check)
            {
                if (check)
                {
                    PanelMortgage.Enabled = true;
                    TextMortPayment.Text = TextForm.SetDollar(0M, 0);
                    // With the payment just set to zero, this call leaves the count blank until
                    // the user types a positive payment.
                    ResolveMortgageCount();
                }
                else
                {
                    TextMortPayment.Text = string.Empty;
                    TextMortCount.Text = string.Empty;
                    PanelMortgage.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Same open and close pattern as ResolveMortgage, applied to the credit balance and its
        /// payment panel.
        /// </summary>
        private void ResolveCredit()
        {
            bool check = TextForm.GetDouble(TextCreditBalance.Text) > 0.0;
            if (PanelCredit.Enabled != check)
            {
                if (check)
                {
                    PanelCredit.Enabled = true;
                    TextCreditPayment.Text = TextForm.SetDollar(0M, 0);
                    ResolveCreditCount();
                }
                else
                {
                    TextCreditPayment.Text = string.Empty;
                    TextCreditCount.Text = string.Empty;
                    PanelCredit.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Estimates how many monthly payments will clear the mortgage and shows the result,
        /// rounded up, in TextMortCount. Any case that can't be computed leaves the field blank.
        /// </summary>
        private void ResolveMortgageCount()
        {
            string output = string.Empty;
            double p_balance = TextForm.GetDouble(TextMortBalance.Text);
            double p_rate = TextForm.GetDouble(TextMortRate.Text);
            // Turns the yearly percentage into the matching compound monthly rate: 12% gives
            // 1.12^(1/12) - 1, or about 0.949% a month.
            p_rate = Math.Pow(1.0 + (p_rate / 100.0), (1.0 / 12.0)) - 1.0;
            double p_pay = TextForm.GetDouble(TextMortPayment.Text);
            if ((p_balance > 0.0) && (p_pay > 0.0))
            {
                try
                {
                    // A payment below one month's interest never reduces the balance. For example,
                    // 100,000 at 0.949% accrues about 949 a month, so a payment of 900 is
                    // rejected. Both thrown exceptions land in the empty catch, which leaves
                    // output blank.
                    if (p_pay < (p_balance * p_rate)) throw new Exception("The loan cannot be paid");
                    double p_count = Financial.N(0, p_balance, -p_pay, p_rate, true);
                    if (p_count > pay_count_max) throw new Exception("The loan term is too long");
                    // Rounds any partial final payment up to a whole one, so 359.2 periods shows
                    // as 360.
                    output = TextForm.SetInteger((int)Math.Ceiling(p_count));
                }
                catch { }
            }
            TextMortCount.Text = output;
        }
        /// <summary>
        /// Same calculation as ResolveMortgageCount, applied to the credit balance, rate and
        /// payment fields and written to TextCreditCount.
        /// </summary>
        private void ResolveCreditCount()
        {
            string output = string.Empty;
            double p_balance = TextForm.GetDouble(TextCreditBalance.Text);
            double p_rate = TextForm.GetDouble(TextCreditRate.Text);
            // Same yearly-to-monthly compounding as the mortgage, so 12% a year becomes about
            // 0.949% a month.
            p_rate = Math.Pow(1.0 + (p_rate / 100.0), (1.0 / 12.0)) - 1.0;
            double p_pay = TextForm.GetDouble(TextCreditPayment.Text);
            if ((p_balance > 0.0) && (p_pay > 0.0))
            {
                try
                {
                    if (p_pay < (p_balance * p_rate)) throw new Exception("The loan cannot be paid");
                    double p_count = Financial.N(0, p_balance, -p_pay, p_rate, true);
                    if (p_count > pay_count_max) throw new Exception("The loan term is too long");
                    output = TextForm.SetInteger((int)Math.Ceiling(p_count));
                }
                catch { }
            }
            TextCreditCount.Text = output;
        }
        /// <summary>
        /// Shows the tax graph panel only while the tax graph radio button is selected.
        /// </summary>
        private void ResolveViewGraph()
        {
            if (RadioGraphTax.Checked)
            {
                PanelGraphTax.Visible = true;
            }
            else
            {
                PanelGraphTax.Visible = false;
            }
        }
        /// <summary>
        /// Ties the tax graph slider to the age range of the last valid result. With AgeStart 62
        /// and AgeStop 95 the slider runs from 62 to 94, because AgeStop is treated as one past the
        /// last age.
        /// </summary>
        private void ResolveViewTrack()
        {
            if (ValidValue)
            {
                TrackGraphTax.Minimum = DataOut.GetInt32("AgeStart");
                TrackGraphTax.Maximum = DataOut.GetInt32("AgeStop") - 1;
                // Mono's TrackBar leaves Value outside a new range; the tax graphs read it.
                TrackGraphTax.Value = Math.Max(TrackGraphTax.Minimum, Math.Min(TrackGraphTax.Maximum, TrackGraphTax.Value));
                TrackGraphTax.Visible = true;
            }
            else
            {
                // With no valid result the slider is hidden and its range is collapsed to zero.
                TrackGraphTax.Visible = false;
                TrackGraphTax.Minimum = 0;
                TrackGraphTax.Maximum = 0;
            }
        }

        /// <summary>
        /// Bubble-sorts list_depend in place, oldest first, with ties ordered by ascending
        /// NameReverse. Returns where the item that started at index ended up, so the caller can
        /// keep the same dependent selected.
        /// </summary>
        private int DependentSort(int index)
        {
            for (int i = (list_depend.Count - 1); i > 0; i--)
            {
                for (int k = 0; k < i; k++)
                {
                    Packet pack1 = (Packet)list_depend[k];
                    Packet pack2 = (Packet)list_depend[k + 1];
                    bool swap = false;
                    int a1 = pack1.GetInt32("Age");
                    int a2 = pack2.GetInt32("Age");
                    // A younger entry ahead of an older one is swapped, which gives descending age
                    // order.
                    if (a1 < a2)
                    {
                        swap = true;
                    }
                    else if (a1 == a2)
                    {
                        string n1 = pack1.GetString("NameReverse");
                        string n2 = pack2.GetString("NameReverse");
                        if (string.Compare(n1, n2) == 1)
                        {
                            swap = true;
                        }
                    }
                    if (swap)
                    {
                        list_depend[k] = pack2;
                        list_depend[k + 1] = pack1;
                        // Follows the tracked item through each swap. With ages [5, 10] and index
                        // 0, the pair swaps and index becomes 1, still pointing at the same
                        // packet.
                        if (k == index)
                        {
                            index++;
                        }
                        else if ((k + 1) == index)
                        {
                            index--;
                        }
                    }
                }
            }
            return index;
        }
        /// <summary>
        /// Rebuilds GridDepend from list_depend: a bold heading row, one row per dependent starting
        /// below it, and a bold total row. It then selects index and sets the Add, Edit and Delete
        /// buttons to match the count.
        /// </summary>
        private void DependentFill(int index)
        {
            // Suspend and Resume bracket the whole rebuild, and Reset clears the earlier contents
            // first.
            GridDepend.Suspend();
            GridDepend.Reset();
            GridDepend.AutoSelect = LedgerAutoSelect.Vertical;
            int y;
            float factor = GetFontFactor(GetFontSize());
            // Column widths are scaled by the font factor, so a factor of 1.25 widens the name
            // column from 220 to 275.
            GridDepend.XSize(1, (int)(220.0f * factor));
            GridDepend.XSize(2, (int)(80.0f * factor));
            GridDepend.XSize(3, (int)(40.0f * factor));
            GridDepend.FontName = GridDepend.Font.Name;
            // Font and alignment settings apply to the cells written after them, so each one is
            // set before the cells it styles.
            GridDepend.FontSize = (int)(GridDepend.Font.Size * 1.25f);
            GridDepend.FontBold = true;
            GridDepend.CellAlignX = AlignX.LEFT;
            GridDepend[1, 1] = "Name";
            GridDepend[2, 1] = "Sex";
            GridDepend.CellAlignX = AlignX.CENTER;
            GridDepend[3, 1] = "Age";
            GridDepend.YSize(1, GridDepend.YAuto(1));
            GridDepend.HeadingSize = 1;
            int count = list_depend.Count;
            if (count > 0)
            {
                GridDepend.FontName = GridDepend.Font.Name;
                GridDepend.FontSize = (int)(GridDepend.Font.Size * 1.0f);
                GridDepend.FontBold = false;
                for (int i = 0; i < count; i++)
                {
                    // Data rows start right after the heading rows. With one heading row,
                    // dependent i goes to row i + 2.
                    y = GridDepend.HeadingSize + i + 1;
                    Packet pack = (Packet)list_depend[i];
                    GridDepend.CellAlignX = AlignX.LEFT;
                    string first = pack.GetString("NameFirst");
                    string middle = pack.GetString("NameMiddle");
                    string last = pack.GetString("NameLast");
                    GridDepend[1, y] = PersonName.NameFullReverse(first, middle, last);
                    // A stored Sex of 0 shows as Male, and any other value shows as Female.
                    GridDepend[2, y] = (pack.GetInt32("Sex") == 0) ? "Male" : "Female";
                    GridDepend.CellAlignX = AlignX.RIGHT;
                    GridDepend[3, y] = TextForm.SetInteger(pack.GetInt32("Age"));
                    GridDepend.YSize(y, GridDepend.YAuto(y));
                }
                GridDepend.FontName = GridDepend.Font.Name;
                GridDepend.FontSize = (int)(GridDepend.Font.Size * 1.0f);
                GridDepend.FontBold = true;
                y = GridDepend.HeadingSize + count + 1;
                GridDepend.CellAlignX = AlignX.LEFT;
                GridDepend[1, y] = "Total:  " + count.ToString();
                GridDepend.YSize(y, GridDepend.YAuto(y));
                GridDepend.FootnoteSize = 1;
                GridDepend.SelectedY = index;
                GridDepend.Enabled = true;
                // Add is disabled once the list reaches list_depend_max, while Edit and Delete
                // stay available.
                if (count < list_depend_max)
                {
                    PushAdd.Enabled = true;
                }
                else
                {
                    PushAdd.Enabled = false;
                }
                PushEdit.Enabled = true;
                PushDelete.Enabled = true;
            }
            else
            {
                // An empty list leaves only the heading. The grid is disabled and only Add can be
                // used.
                GridDepend.Enabled = false;
                PushAdd.Enabled = true;
                PushEdit.Enabled = false;
                PushDelete.Enabled = false;
            }
            GridDepend.Resume();
        }

        /// <summary>
        /// Copies d's TaxYear into every conversion whose Date falls in the same calendar year as
        /// d's Date, so conversions in one year share one tax year setting.
        /// </summary>
        private void ConversionSync(Packet d)
        {
            int count = list_convert.Count;
            for (int i = 0; i < count; i++)
            {
                Packet pack = (Packet)list_convert[i];
                if (pack.GetDateTime("Date").Year == d.GetDateTime("Date").Year)
                {
                    pack["TaxYear"] = d["TaxYear"];
                }
            }
        }
        /// <summary>
        /// Bubble-sorts list_convert in place by ascending Date, then by amount, then by company
        /// and product ignoring case. Returns the new position of the item that started at index.
        /// </summary>
        private int ConversionSort(int index)
        {
            for (int i = (list_convert.Count - 1); i > 0; i--)
            {
                for (int k = 0; k < i; k++)
                {
                    Packet pack1 = (Packet)list_convert[k];
                    Packet pack2 = (Packet)list_convert[k + 1];
                    bool swap = false;
                    DateTime d1 = pack1.GetDateTime("Date");
                    DateTime d2 = pack2.GetDateTime("Date");
                    if (d1 == d2)
                    {
                        decimal amount1 = pack1.GetDecimal("Amount");
                        // An "All Available" conversion counts as decimal.MaxValue, so on the same
                        // date it sorts after every fixed amount.
                        if (pack1.GetBoolean("AllAvailable")) amount1 = decimal.MaxValue;
                        decimal amount2 = pack2.GetDecimal("Amount");
                        if (pack2.GetBoolean("AllAvailable")) amount2 = decimal.MaxValue;
                        if (amount1 == amount2)
                        {
                            // Joins company and product with a tab so the pair is compared as one
                            // string, company first.
                            string n1 = pack1.GetString("NameCompany") + "\t" + pack1.GetString("NameProduct");
                            string n2 = pack2.GetString("NameCompany") + "\t" + pack2.GetString("NameProduct");
                            if (string.Compare(n1, n2, true) > 0) swap = true;
                        }
                        else if (amount1 > amount2)
                        {
                            swap = true;
                        }
                    }
                    else if (d1 > d2)
                    {
                        swap = true;
                    }
                    if (swap)
                    {
                        list_convert[k] = pack2;
                        list_convert[k + 1] = pack1;
                        // Moves the tracked index along with its packet through each swap, in the
                        // same way as DependentSort.
                        if (k == index)
                        {
                            index++;
                        }
                        else if ((k + 1) == index)
                        {
                            index--;
                        }
                    }
                }
            }
            return index;
        }
        /// <summary>
        /// Rebuilds GridConvert from list_convert with columns for description, year, product and
        /// amount, selects index, and sets the Add, Edit and Delete buttons to match.
        /// </summary>
        private void ConversionFill(int index)
        {
            GridConvert.Suspend();
            GridConvert.Reset();
            GridConvert.AutoSelect = LedgerAutoSelect.Vertical;
            int y;
            float factor = GetFontFactor(GetFontSize());
            GridConvert.XSize(1, (int)(160.0f * factor));
            GridConvert.XSize(2, (int)(50.0f * factor));
            // Widths scale with the font factor, so the product column is 290 at a factor of 1 and
            // 362 at 1.25.
            GridConvert.XSize(3, (int)(290.0f * factor));
            GridConvert.XSize(4, (int)(70.0f * factor));
            GridConvert.FontName = GridConvert.Font.Name;
            GridConvert.FontSize = (int)(GridConvert.Font.Size * 1.25f);
            GridConvert.FontBold = true;
            GridConvert.FontItalic = false;
            GridConvert.CellAlignX = AlignX.LEFT;
            GridConvert[1, 1] = "Description";
            GridConvert.CellAlignX = AlignX.CENTER;
            GridConvert[2, 1] = "Year";
            GridConvert.CellAlignX = AlignX.LEFT;
            GridConvert[3, 1] = "Product";
            GridConvert.CellAlignX = AlignX.CENTER;
            GridConvert[4, 1] = "Amount";
            GridConvert.YSize(1, GridConvert.YAuto(1));
            GridConvert.HeadingSize = 1;
            int count = list_convert.Count;
            if (count > 0)
            {
                GridConvert.FontName = GridConvert.Font.Name;
                GridConvert.FontSize = (int)(GridConvert.Font.Size * 0.9f);
                GridConvert.FontBold = false;
                GridConvert.FontItalic = false;
                for (int i = 0; i < count; i++)
                {
                    y = GridConvert.HeadingSize + i + 1;
                    Packet pack = (Packet)list_convert[i];
                    GridConvert.CellAlignX = AlignX.LEFT;
                    GridConvert[1, y] = pack.GetString("Description");
                    GridConvert.CellAlignX = AlignX.CENTER;
                    int year = pack.GetDateTime("Date").Year;
                    GridConvert[2, y] = year.ToString();
                    GridConvert.CellAlignX = AlignX.LEFT;
                    GridConvert[3, y] = pack.GetString("NameCompany") + " - " + pack.GetString("NameProduct");
                    decimal amount;
                    // A fixed amount is shown right-aligned as whole dollars. "All Available" is
                    // shown centered in place of a number.
                    if (!pack.GetBoolean("AllAvailable"))
                    {
                        GridConvert.CellAlignX = AlignX.RIGHT;
                        amount = pack.GetDecimal("Amount");
                        GridConvert[4, y] = TextForm.SetDollar(amount, 0);
                    }
                    else
                    {
                        GridConvert.CellAlignX = AlignX.CENTER;
                        GridConvert[4, y] = "All Available";
                    }
                    GridConvert.YSize(y, GridConvert.YAuto(y));
                }
                GridConvert.SelectedY = index;
                GridConvert.Enabled = true;
                // Add turns off once list_convert_max conversions exist, while Edit and Delete
                // stay on.
                if (count < list_convert_max)
                {
                    PushRothAdd.Enabled = true;
                }
                else
                {
                    PushRothAdd.Enabled = false;
                }
                PushRothEdit.Enabled = true;
                PushRothDelete.Enabled = true;
            }
            else
            {
                // An empty list shows one italic hint row, disables the grid and leaves only Add
                // enabled.
                GridConvert.FontName = GridConvert.Font.Name;
                GridConvert.FontSize = (int)(GridConvert.Font.Size * 1.0f);
                GridConvert.FontBold = false;
                GridConvert.FontItalic = true;
                y = GridConvert.HeadingSize + 1;
                GridConvert.CellAlignX = AlignX.LEFT;
                GridConvert[1, y] = "Click the Add button for a new conversion";
                GridConvert.YSize(y, GridConvert.YAuto(y));
                GridConvert.FootnoteSize = 1;
                GridConvert.Enabled = false;
                PushRothAdd.Enabled = true;
                PushRothEdit.Enabled = false;
                PushRothDelete.Enabled = false;
            }
            GridConvert.Resume();
        }

        /// <summary>
        /// Lets the user edit stream.Income for ages a_start through a_stop - 1; a_stop is one past
        /// the last age. Values go back into the stream only when the dialog returns OK, followed
        /// by NoValue. Cancel leaves the stream as it was.
        /// </summary>
        private void ViewIncome(StreamIncome stream, string caption, int a_start, int a_stop)
        {
            FormView form = new FormView(GetFontFactor(GetFontSize()));
            form.ShowHelpFile += ShowHelpFile;
            form.Init.Parent = Init;
            form.Text = caption;
            form.Reset(a_start, a_stop - 1);
            form.Add(new string[] { "Annual", "Income" }, 1, 0);
            for (int i = a_start; i < a_stop; i++)
            {
                // The form's row indices are ages, so each row reads and writes stream.Income at
                // that same age.
                form[0, i] = stream.Income[i];
            }
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                for (int i = a_start; i < a_stop; i++)
                {
                    stream.Income[i] = form[0, i];
                }
                NoValue();
            }
        }
        /// <summary>
        /// Same edit pattern as ViewIncome, for stream.Deposit over the whole AgeStart to AgeStop -
        /// 1 range.
        /// </summary>
        private void ViewOutlayIn(StreamOutlay stream, string caption)
        {
            FormView form = new FormView(GetFontFactor(GetFontSize()));
            form.ShowHelpFile += ShowHelpFile;
            form.Init.Parent = Init;
            form.Text = caption;
            form.Reset(AgeStart, AgeStop - 1);
            form.Add(new string[] { "Annual", "Deposit" }, 1, 0);
            for (int i = AgeStart; i < AgeStop; i++)
            {
                form[0, i] = stream.Deposit[i];
            }
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                for (int i = AgeStart; i < AgeStop; i++)
                {
                    stream.Deposit[i] = form[0, i];
                }
                NoValue();
            }
        }
        /// <summary>
        /// Edits stream.Withdrawal the same way. When is_qualified is set, ages before 60 are left
        /// out.
        /// </summary>
        private void ViewOutlayOut(StreamOutlay stream, string caption, bool is_qualified)
        {
            FormView form = new FormView(GetFontFactor(GetFontSize()));
            form.ShowHelpFile += ShowHelpFile;
            form.Init.Parent = Init;
            form.Text = caption;
            int a_start = AgeStart;
            // The start is raised to at least 60: AgeStart 55 gives 60, and AgeStart 65 stays 65.
            // Withdrawals below the start are neither shown nor overwritten.
            if (is_qualified) a_start = Math.Max(a_start, 60);
            int a_stop = AgeStop;
            form.Reset(a_start, a_stop - 1);
            form.Add(new string[] { "Annual", "Withdrawal" }, 1, 0);
            for (int i = a_start; i < a_stop; i++)
            {
                form[0, i] = stream.Withdrawal[i];
            }
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                for (int i = a_start; i < a_stop; i++)
                {
                    stream.Withdrawal[i] = form[0, i];
                }
                NoValue();
            }
        }

        /// <summary>
        /// Selects the first item in drop that Equals i_data. When i_data is null or nothing
        /// matches, it falls back to the first item. An empty combo is left untouched.
        /// </summary>
        private void DropFind(ComboBox drop, object i_data)
        {
            int count = drop.Items.Count;
            if (count > 0)
            {
                if (i_data != null)
                {
                    int index = 0;
                    for (int i = 0; i < count; i++)
                    {
                        // Uses Equals on the stored objects, so for the boxed int years from
                        // DropFillBumpYear, i_data must also be an int to match.
                        if (drop.Items[i].Equals(i_data))
                        {
                            index = i;
                            break;
                        }
                    }
                    drop.SelectedIndex = index;
                }
                else
                {
                    drop.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// Fills the filing status choices. Other code can rely on their order, since selection is
        /// by index.
        /// </summary>
        private void DropFillStatus(ComboBox drop)
        {
            drop.Items.Clear();
            drop.Items.Add("Single");
            drop.Items.Add("Married filing jointly");
            drop.Items.Add("Married filing separately");
            drop.Items.Add("Head of household");
        }
        /// <summary>
        /// Adds 20 int years starting with the year after today, so in year Y the choices are Y+1
        /// through Y+20.
        /// </summary>
        private void DropFillBumpYear(ComboBox drop)
        {
            drop.Items.Clear();
            int year = DateTime.Today.Year;
            for (int i = 0; i < 20; i++)
            {
                drop.Items.Add(year + i + 1);
            }
        }

        /// <summary>
        /// Asks the calculation for the withdrawals that would meet a desired yearly income, then
        /// writes them into outlay_plan. The user can adjust the desired income and rerun until
        /// accepting a result or cancelling.
        /// </summary>
        private void DoFindWith()
        {
            bool fail = false;
            try
            {
                // Only the describe and person data are checked here. A Validation carries the tab
                // and control to return the user to.
                PullDataDescribe(false);
                PullDataPerson(false);
            }
            catch (Validation e)
            {
                fail = true;
                // lock_error is raised while the tab and focus change and lowered right after.
                // Because it is a counter, nested uses stay balanced.
                lock_error++;
                TabMain.SelectedTab = e.TheTab;
                e.TheControl.Focus();
                lock_error--;
                // A Validation with an empty message moves focus without showing a box. A Button
                // as its control is then clicked.
                if (e.Message.Length > 0) MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (e.TheControl is Button)
                {
                    ((Button)e.TheControl).PerformClick();
                }
            }
            if (!fail)
            {
                FormView form = new FormView(GetFontFactor(GetFontSize()));
                form.ShowHelpFile += ShowHelpFile;
                form.Init.Parent = Init;
                form.Text = "Find Withdrawals";
                // Desired income is only edited for age 60 onward, and never before AgeStart.
                int a_start = Math.Max(AgeStart, 60);
                int a_stop = AgeStop;
                form.Reset(a_start, a_stop - 1);
                form.Add(new string[] { "Total", "Desired", "Income" }, 1, 0);
                for (int i = a_start; i < a_stop; i++)
                {
                    form[0, i] = desired[i];
                }
                while (true)
                {
                    // Cancel on the income editor leaves the method at once, without touching
                    // outlay_plan. On later passes, desired keeps the values already entered.
                    if (form.ShowDialog(this) != DialogResult.OK) return;
                    for (int i = a_start; i < a_stop; i++)
                    {
                        desired[i] = form[0, i];
                    }
                    // FindIn is cleared and rebuilt from the current form state before each run,
                    // so every pass uses the latest desired income.
                    FindIn.Reset();
                    ReadCommon(FindIn, true);
                    ReadSpouse(FindIn, true);
                    ReadIncome(FindIn, true);
                    ReadAccount(FindIn, true);
                    ReadDesired(FindIn, true);
                    this.Cursor = Cursors.WaitCursor;
                    // Remote mode sends the request through the service settings, and otherwise
                    // the calculation is loaded from RPath. Both write into FindOut under the
                    // "FindWith" action.
                    if (p_mode == ProxyMode.Remote)
                    {
                        BaseCalcLoad.Service(this, p_setup, ServiceURL, ServiceTimeout, ServiceGate, ServiceKey, "RothCalc", DataPerson, FindIn, FindOut, "FindWith");
                    }
                    else
                    {
                        BaseCalcLoad.Invoke(RPath, "RothCalc", DataPerson, FindIn, FindOut, "FindWith");
                    }
                    this.Cursor = Cursors.Default;
                    FormFindWith result = new FormFindWith(GetFontFactor(GetFontSize()), FindOut);
                    result.Init.Parent = Init;
                    // Only OK on the result dialog ends the loop. Any other answer reopens the
                    // income editor.
                    if (result.ShowDialog(this) == DialogResult.OK) break;
                }
                Packet find = FindOut.GetPacket("Find");
                // Indices 0 to 99 are ages. A positive shortage gets the minimum added, so 1200.40
                // plus 3000 gives 4200.40, stored as 4200. An age with no shortage gets zero even
                // if a minimum is set.
                for (int i = 0; i < 100; i++)
                {
                    decimal amount = find.GetDecimal("Shortage", i);
                    if (amount > 0.0M) amount = amount + find.GetDecimal("Minimum", i);
                    outlay_plan.Withdrawal[i] = Math.Round(amount, 0);
                }
                // Reinvestment is switched off, and NoValue is called so the new plan is
                // recalculated.
                CheckPlanReinvest.Checked = false;
                NoValue();
            }
        }
        /// <summary>
        /// First stage of the lazy chain. While ValidValue is false, it checks all inputs, runs
        /// "Values" into DataOut and handles any error the calculation reports. It returns
        /// ValidValue, so later calls skip the work until the flag is cleared.
        /// </summary>
        private bool DoValue()
        {
            if (!ValidValue)
            {
                QuoteDirty = true;
                // Lets pending window messages run, such as repaints, before the calculation holds
                // the UI thread.
                Application.DoEvents();
                bool fail = false;
                try
                {
                    PullDataDescribe(false);
                    PullDataPerson(false);
                    PullDataIn(false);
                }
                catch (Validation e)
                {
                    fail = true;
                    lock_error++;
                    TabMain.SelectedTab = e.TheTab;
                    e.TheControl.Focus();
                    lock_error--;
                    if (e.Message.Length > 0) MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (e.TheControl is Button)
                    {
                        ((Button)e.TheControl).PerformClick();
                    }
                }
                if (!fail)
                {
                    // The calculation receives a new ProdProfile and Packet built by Import, so
                    // adding "Profile" to data_in leaves DataIn without that entry.
                    ProdProfile clone = new ProdProfile();
                    clone.Import(Profile);
                    Packet data_in = new Packet();
                    data_in.Import(DataIn);
                    data_in["Profile"] = clone;
                    this.Cursor = Cursors.WaitCursor;
                    if (p_mode == ProxyMode.Remote)
                    {
                        BaseCalcLoad.Service(this, p_setup, ServiceURL, ServiceTimeout, ServiceGate, ServiceKey, "RothCalc", DataPerson, data_in, DataOut, "Values");
                    }
                    else
                    {
                        BaseCalcLoad.Invoke(RPath, "RothCalc", DataPerson, data_in, DataOut, "Values");
                    }
                    this.Cursor = Cursors.Default;
                    try
                    {
                        if (DataOut.TestValue("ErrorCode"))
                        {
                            int error_code = DataOut.GetInt32("ErrorCode");
                            int error_item = DataOut.GetInt32("ErrorItem");
                            decimal error_answer = DataOut.GetDecimal("ErrorAnswer");
                            // Subtracting 0.499 before rounding brings most amounts down to whole
                            // dollars: 1234.70 becomes 1234.201, which rounds to 1234.
                            error_answer = Math.Round(error_answer - 0.499M, 0);
                            string error_text = DataOut.GetString("ErrorText");
                            // For code 300, the user can turn the failing conversion into a fixed
                            // amount equal to the answer. The list is then resorted and redrawn,
                            // and error_item follows the conversion to its new row. Clearing
                            // error_text suppresses the message box below.
                            if (error_code == 300)
                            {
                                FormCalcError form = new FormCalcError(GetFontFactor(GetFontSize()), error_text, error_answer);
                                form.Init.Parent = Init;
                                form.ShowDialog(this);
                                if (form.CheckReduce.Checked)
                                {
                                    Packet pack = (Packet)list_convert[error_item];
                                    pack["AllAvailable"] = false;
                                    pack["Amount"] = error_answer;
                                    error_item = ConversionSort(error_item);
                                    ConversionFill(error_item);
                                }
                                error_text = string.Empty;
                            }
                            GridConvert.SelectedY = error_item;
                            // Every reported error ends here, with the bad conversion selected and
                            // PushRothEdit as the control, so the catch below focuses and clicks
                            // it. ValidValue stays false.
                            throw new Validation(error_text, PushRothEdit);
                        }
                    }
                    catch (Validation e)
                    {
                        fail = true;
                        lock_error++;
                        TabMain.SelectedTab = e.TheTab;
                        e.TheControl.Focus();
                        lock_error--;
                        if (e.Message.Length > 0) MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        if (e.TheControl is Button)
                        {
                            ((Button)e.TheControl).PerformClick();
                        }
                    }
                    if (!fail)
                    {
                        // Only a run with no error marks the values valid and resizes the tax
                        // slider to the new age range.
                        ValidValue = true;
                        ResolveViewTrack();
                        if (DataOut.TestValue("PresentList"))
                        {
                            string names = DataOut.GetString("PresentList");
                            string[] arg_list = new string[0];
                            // PresentList is a tab-separated list of names. An empty string gives
                            // an empty array rather than one blank name.
                            if (names.Length > 0)
                            {
                                arg_list = names.Trim().Split(new char[] { '\t' });
                            }
                            PresentNameList(arg_list);
                        }
                    }
                }
            }
            return ValidValue;
        }
        /// <summary>
        /// Second stage: once DoValue succeeds, it draws the income, balance and tax graphs and
        /// fills the before and after totals. The result is cached in ValidRothMake.
        /// </summary>
        private bool DoRothMake()
        {
            if (!ValidRothMake)
            {
                if (DoValue())
                {
                    QuoteDirty = true;
                    Application.DoEvents();
                    DoGraphIncome();
                    DoGraphBalance();
                    DoGraphTax();
                    Packet before = DataOut.GetPacket("Before");
                    Packet after = DataOut.GetPacket("After");
                    decimal before_gross = before.GetDecimal("TotalGross");
                    decimal before_due = before.GetDecimal("TotalDue");
                    decimal before_invest = before.GetDecimal("TotalInvest");
                    decimal before_payment = before.GetDecimal("TotalPayment");
                    decimal before_unused = before.GetDecimal("TotalUnused");
                    decimal before_balance = before.GetDecimal("TotalBalance");
                    decimal after_gross = after.GetDecimal("TotalGross");
                    decimal after_due = after.GetDecimal("TotalDue");
                    decimal after_invest = after.GetDecimal("TotalInvest");
                    decimal after_payment = after.GetDecimal("TotalPayment");
                    decimal after_unused = after.GetDecimal("TotalUnused");
                    decimal after_balance = after.GetDecimal("TotalBalance");
                    decimal cost = DataOut.GetDecimal("TotalCost");
                    decimal benefit = DataOut.GetDecimal("TotalBenefit");
                    TextBeforeGross.Text = TextForm.SetDollar(before_gross, 0);
                    TextBeforeDue.Text = TextForm.SetDollar(before_due, 0);
                    TextBeforeInvest.Text = TextForm.SetDollar(before_invest, 0);
                    TextBeforePayment.Text = TextForm.SetDollar(before_payment, 0);
                    // The "Net" fields show the TotalUnused figures.
                    TextBeforeNet.Text = TextForm.SetDollar(before_unused, 0);
                    TextBeforeBalance.Text = TextForm.SetDollar(before_balance, 0);
                    TextAfterGross.Text = TextForm.SetDollar(after_gross, 0);
                    TextAfterDue.Text = TextForm.SetDollar(after_due, 0);
                    TextAfterInvest.Text = TextForm.SetDollar(after_invest, 0);
                    TextAfterPayment.Text = TextForm.SetDollar(after_payment, 0);
                    TextAfterNet.Text = TextForm.SetDollar(after_unused, 0);
                    TextAfterBalance.Text = TextForm.SetDollar(after_balance, 0);
                    TextTotalCost.Text = TextForm.SetDollar(cost, 0);
                    TextTotalBenefit.Text = TextForm.SetDollar(benefit, 0);
                    ValidRothMake = true;
                }
            }
            return ValidRothMake;
        }
        /// <summary>
        /// Third stage: after DoRothMake, it shows the chosen graph and caches the result in
        /// ValidRothShow. Each Show call therefore runs only the stages whose flags were cleared.
        /// </summary>
        private bool DoRothShow()
        {
            if (!ValidRothShow)
            {
                if (DoRothMake())
                {
                    Application.DoEvents();
                    // A ViewGraph of -1 means no graph has been picked yet, so the first one (0)
                    // is used.
                    if (ViewGraph == -1)
                    {
                        ViewGraph = 0;
                    }
                    ShowGraph();
                    ValidRothShow = true;
                }
            }
            return ValidRothShow;
        }
        /// <summary>
        /// Builds the graph named by the current graph control into TheGraph after a valid
        /// calculation. When the name is empty, ValidGraphMake stays false, so the next call tries
        /// again.
        /// </summary>
        private bool DoGraphMake()
        {
            if (!ValidGraphMake)
            {
                if (DoValue())
                {
                    QuoteDirty = true;
                    Application.DoEvents();
                    string name = GraphNameGet(GraphControl());
                    if (name.Length > 0)
                    {
                        GraphInvoke(name, TheGraph);
                        LabelGraphText.Text = TheGraph.Description;
                        ValidGraphMake = true;
                    }
                }
            }
            return ValidGraphMake;
        }
        /// <summary>
        /// Draws TheGraph into PictureGraph once DoGraphMake has succeeded, and caches that in
        /// ValidGraphShow.
        /// </summary>
        private bool DoGraphShow()
        {
            if (!ValidGraphShow)
            {
                if (DoGraphMake())
                {
                    Application.DoEvents();
                    GraphDisplay(PictureGraph, TheGraph);
                    ValidGraphShow = true;
                }
            }
            return ValidGraphShow;
        }
    }
}
