/*
 * Edits one Roth conversion scenario: a description, an amount or "all available", a conversion
 * year, an annuity product, a tax payment strategy, a tax year and an income option. DataRoth
 * moves the scenario in and out as a Library.Packet. Its setter must run its steps in a fixed
 * order because each Resolve method reads state the step before it set. A year change runs
 * ResolveDate, which re-enables the date-bound radios, recomputes the client's ages and refetches
 * the product. ResolveProduct then refreshes the product labels and the rider radio, and
 * ResolveIncome turns on the matching income panel. The age-indexed withdrawal array is shared by
 * the View grid, WithPush, WithPull and WithClear.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RothForm {
  public class FormConversion : System.Windows.Forms.Form {

    private System.Windows.Forms.Button PushCancel;
    private System.Windows.Forms.Button PushOK;
    private System.Windows.Forms.TextBox TextAmount;
    private System.Windows.Forms.Label LabelAmount;
    private System.Windows.Forms.GroupBox GroupTaxYear;
    private System.Windows.Forms.GroupBox GroupIncome;
    private System.Windows.Forms.RadioButton RadioIncNone;
    private System.Windows.Forms.RadioButton RadioIncAmount;
    private System.Windows.Forms.RadioButton RadioIncRider;
    private System.Windows.Forms.Panel PanelIncAmount;
    private System.Windows.Forms.Panel PanelIncRider;
    private System.Windows.Forms.Label LabelIncRiderAge;
    private System.Windows.Forms.Button PushHelp;
    private System.Windows.Forms.TextBox TextDescription;
    private System.Windows.Forms.Label LabelDescription;
    private System.Windows.Forms.GroupBox GroupTaxPay;
    private System.Windows.Forms.Panel PanelPaySpecial;
    private System.Windows.Forms.Button PushPaySpecial;
    private System.Windows.Forms.RadioButton RadioYearSpecial;
    private System.Windows.Forms.RadioButton RadioYearCurrent;
    private System.Windows.Forms.TextBox TextIncRiderAge;
    private System.Windows.Forms.Button PushIncAmount;
    private System.Windows.Forms.Button PushFindAmount;
    private System.Windows.Forms.RadioButton RadioPayAsset;
    private System.Windows.Forms.RadioButton RadioPayCredit;
    private System.Windows.Forms.RadioButton RadioPayDistribution;
    private System.Windows.Forms.RadioButton RadioPaySpecial;
    private System.Windows.Forms.GroupBox GroupProduct;
    private System.Windows.Forms.Label TextProduct;
    private System.Windows.Forms.Label TextCompany;
    private System.Windows.Forms.Label labelCompany;
    private System.Windows.Forms.Label TextProdHasRider;
    private System.Windows.Forms.Label LabelProdHasRider;
    private System.Windows.Forms.Label TextProdSurrYears;
    private System.Windows.Forms.Label LabelProdSurrYears;
    private System.Windows.Forms.Label TextProdBonusPrem;
    private System.Windows.Forms.Label LabelProdBonusPrem;
    private System.Windows.Forms.Label TextProdBonusRate;
    private System.Windows.Forms.Label LabelProdBonusRate;
    private System.Windows.Forms.Label TextProdIntRate;
    private System.Windows.Forms.Label LabelProdIntRate;
    private System.Windows.Forms.Label TextProdPremRange;
    private System.Windows.Forms.Label LabelProdPremRange;
    private System.Windows.Forms.Button PushProduct;
    private System.Windows.Forms.Label LabelProduct;
    private System.Windows.Forms.Label LabelYear;
    private System.Windows.Forms.ComboBox DropYear;
    private System.Windows.Forms.CheckBox CheckAllAvailable;

    /// <summary>
    /// Prefix for the file-existence test in the constructor; it is joined to the Tag and suffix
    /// with no separator added.
    /// </summary>
    private String RPath;
    /// <summary>
    /// Key under which Init loads settings on Load and saves them on a completed close.
    /// </summary>
    private String IName;
    public Library.InitFile Init;
    private Library.Sizer TheSizer;
    /// <summary>
    /// Scaling factor passed to TheSizer on Load and to the FormSelect and FormView child dialogs.
    /// </summary>
    private float GrowRate;
    /// <summary>
    /// Product pool. RefreshProduct searches it directly, and MakeProdList passes it to
    /// ProdList.Build.
    /// </summary>
    private PoolList TheList;
    /// <summary>
    /// Client data. ClientAge is read by the constructor and by ResolveDate, and ResolveDate also
    /// reads ClientDOB when it is present.
    /// </summary>
    private Library.Packet DataPerson;
    private bool NoWait;
    /// <summary>
    /// Client's age at the chosen date, set by ResolveDate.
    /// </summary>
    private int AgeStart;
    /// <summary>
    /// Exclusive upper bound of the withdrawal loops and the upper clamp for the rider age. It
    /// stays 0 until ResolveDate first runs, so before then the withdrawal loops do nothing.
    /// </summary>
    private int AgeStop;
    /// <summary>
    /// First age that gets a withdrawal and the lowest allowed rider age.
    /// </summary>
    private int AgeIncome;
    /// <summary>
    /// Selected product with terms fetched for the current date. It is null when none is chosen or
    /// the refetch fails, and a null value blocks OK.
    /// </summary>
    private ProdItem TheItem;
    private Decimal [] withdrawal;
    /// <summary>
    /// Help callback. PushHelp_Click checks it for null, but SubShowHelpFile does not.
    /// </summary>
    public Library.CallbackShowHelpFile ShowHelpFile;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// No year is selected when construction finishes and ResolveDate has not run. Until DataRoth
    /// is set or the user picks a year, dop returns today and the ages are 0.
    /// </summary>
    public FormConversion(String r_path, float grow_rate, PoolList pool_list,
                    Library.Packet data_person, bool no_wait) {

      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Init
      PanelPaySpecial.Visible = false;

      RPath = r_path;
      // Optimize is shown only when a file named from RPath, the button's Tag and ".NETPresent"
      // exists.
      if(!System.IO.File.Exists(RPath + (String)PushFindAmount.Tag + ".NETPresent")) {
        PushFindAmount.Visible = false;
      }

      IName = "FormConversion.Init";
      Init = new Library.InitFile();
      TheSizer = new Library.Sizer(this);
      GrowRate = grow_rate;

      TheList = pool_list;
      DataPerson = data_person;
      NoWait = no_wait;

      AgeStart = 0;
      AgeStop = 0;
      AgeIncome = 0;
      int the_age = DataPerson.GetInt32("ClientAge");
      int the_year = DateTime.Today.Year;
      int k;
      // Offer up to 20 years starting this year. Stop before the year in which the client would
      // reach age 100. Example: age 85 gives 15 years.
      for(k = 0; k < 20; k += 1) {
        if(the_age + k == 100) break;
        DropYear.Items.Add(the_year + k);
      }

      TheItem = null;
      // One slot per age, 0 to 99. AgeStop is 100, so age loops stay in bounds.
      withdrawal = new Decimal [100];
    }

    /// <summary>
    /// With a year selected, the result is that year with today's month and day. Example: today is
    /// 15 Mar and 2027 is chosen, giving 15 Mar 2027. The setter uses only the year of its value;
    /// the month and day are discarded.
    /// </summary>
    private DateTime dop {
      get { 
        DateTime today = DateTime.Today;
        if(DropYear.SelectedItem != null) {
          int year = (int)DropYear.SelectedItem;
          int month = today.Month;
          // Keep the day valid in the chosen year. Example: today is Feb 29 and a non-leap year is
          // chosen, giving Feb 28.
          int day = System.Math.Min(today.Day, DateTime.DaysInMonth(year, month));
          today = new DateTime(year, month, day);
        }
        return today;
       }
      set {
        int index = 0;
        for(int i = 0, n = DropYear.Items.Count; i < n; i += 1) {
          if((int)DropYear.Items[i] == value.Year) {
            index = i;
            break;
          }
        }
        // Falls back to the first year when the date's year is not listed. SelectedIndexChanged
        // fires only when the index actually changes, so ResolveDate is also called directly.
        DropYear.SelectedIndex = index;
        ResolveDate();
      }
    }

    /// <summary>
    /// Codes 0 current assets, 1 line of credit, 2 distribution and 3 special strategy. These codes
    /// are stored as TaxPay in DataRoth.
    /// </summary>
    private int tax_pay {
      get {
        // -1 means no radio is checked. The setter treats that as the default option.
        int result = -1;
        if(RadioPayAsset.Checked) result = 0;
        if(RadioPayCredit.Checked) result = 1;
        if(RadioPayDistribution.Checked) result = 2;
        if(RadioPaySpecial.Checked) result = 3;
        return result;   
      }
      set {
        // The special option is taken only while enabled. Otherwise the value falls through to
        // current assets.
        if(value == 3 && RadioPaySpecial.Enabled) {
          RadioPaySpecial.Checked = true;
        
        } else if(value == 2) {
          RadioPayDistribution.Checked = true;

        } else if(value == 1) {
          RadioPayCredit.Checked = true;

        } else {
          RadioPayAsset.Checked = true;
        }
      }
    }

    /// <summary>
    /// Codes 0 current year and 1 special year, or -1 when neither is checked. They are stored as
    /// TaxYear.
    /// </summary>
    private int tax_year {
      get {
        int result = -1;
        if(RadioYearCurrent.Checked) result = 0;
        if(RadioYearSpecial.Checked) result = 1;
        return result;
      }
      set {
        int i = 0;
        // Bit 1 is set when current is enabled, bit 2 when special is enabled. With neither
        // enabled (0), the selection is left as is.
        if(RadioYearCurrent.Enabled) i |= 1;
        if(RadioYearSpecial.Enabled) i |= 2;
        switch(i) {
          case 1:
            RadioYearCurrent.Checked = true;
            break;
          case 2:
            RadioYearSpecial.Checked = true;
            break;
          case 3:
            // Any value other than 1, including -1, picks the current year.
            switch(value) {
              case 1:
                RadioYearSpecial.Checked = true;
                break;
              default:
                RadioYearCurrent.Checked = true;
                break;
            }
            break;
        }
      }
    }

    /// <summary>
    /// Codes 0 none, 1 specified amount and 2 rider. They are stored as Income and decide which
    /// income panel ResolveIncome enables.
    /// </summary>
    private int income {
      get { 
        int result = -1;
        if(RadioIncNone.Checked) result = 0;
        if(RadioIncAmount.Checked) result = 1;
        if(RadioIncRider.Checked) result = 2;
        return result;
       }
      set {
        // The rider is taken only while enabled. Otherwise any value other than 1 selects None.
        if(value == 2 && RadioIncRider.Enabled) {
          RadioIncRider.Checked = true;

        } else if(value == 1) {
          RadioIncAmount.Checked = true;

        } else {
          RadioIncNone.Checked = true;
        }
        ResolveIncome();
      }
    }

    private int rider_age {
      get { 
        // Parses whatever is typed, with no clamping. Clamping happens only when the setter is
        // called.
        return Library.TextForm.GetInt32(TextIncRiderAge.Text);
       }
      set {
        int the_age = value;
        // The product's rider limits are applied last, so they win over AgeIncome/AgeStop.
        // Example: AgeIncome 65, RiderAgeMax 85: 40 becomes 65 and 99 becomes 85. Requires TheItem
        // to be non-null.
        if(the_age < AgeIncome) the_age = AgeIncome;
        if(the_age > AgeStop) the_age = AgeStop;
        if(the_age < TheItem.RiderAgeMin) the_age = TheItem.RiderAgeMin;
        if(the_age > TheItem.RiderAgeMax) the_age = TheItem.RiderAgeMax;
        TextIncRiderAge.Text = Library.TextForm.SetInteger(the_age);
      }
    }

    public Library.Packet DataRoth {
      get {
        // A new packet is built on each read, so later edits on the form do not change a packet
        // already returned.
        Library.Packet the_data = new Library.Packet();
        the_data["Description"] = TextDescription.Text.Trim();
        the_data["AllAvailable"] = CheckAllAvailable.Checked;
        // Amount is written only when a specific amount is requested.
        if(!CheckAllAvailable.Checked) {
          the_data["Amount"] = Library.TextForm.GetDecimal(TextAmount.Text);
        }
        // The date comes from the dropdown's year combined with today's month and day.
        the_data["Date"] = dop;
        if(TheItem != null) {
          the_data["ProductIndex"] = TheItem.ProductIndex;
          the_data["NameCompany"] = TheItem.CompanyName;
          the_data["NameProduct"] = TheItem.ProductName;
          the_data["ProductClass"] = TheItem.ProductClass;
          the_data["PremiumBonus"] = TheItem.BonusPrem;
        }
        the_data["TaxPay"] = tax_pay;
        the_data["TaxYear"] = tax_year;

        the_data["Income"] = income;
        // Withdrawals and rider data are written only for the income option whose panel is active.
        if(PanelIncAmount.Enabled) {
          WithPull(the_data);
        }
        if(PanelIncRider.Enabled) {
          the_data["RiderIndex"] = TheItem.RiderIndex;
          the_data["RiderAge"] = rider_age;
        }
        return the_data;
      }
      set {
        Library.Packet the_data = value;
        TextDescription.Text = the_data.GetString("Description");
        CheckAllAvailable.Checked = the_data.GetBoolean("AllAvailable");
        // Must come before the amount, because it resets the amount text to $0.
        ResolveAllAvailable();
        if(!CheckAllAvailable.Checked) {
          // The amount is stored back into the text box as whole dollars.
          decimal the_amount = Convert.ToDecimal(the_data.GetInt64("Amount"));
          TextAmount.Text = Library.TextForm.SetDollar(the_amount, 0);
        }
        // Set the date before the product. The product list and the age range depend on it.
        dop = the_data.GetDateTime("Date");
        // The product list is filtered for this client and the date just set. A saved product that
        // is not offered for that date comes back null, and the product is then shown as cleared.
        TheItem = FindProdItem(the_data.GetString("ProductIndex"));
        // Before the radios below, so the rider radio's enabled state matches the product.
        ResolveProduct();
        // These setters run after the date is set, so the special options are honoured only if
        // ResolveDate enabled them for that date.
        tax_pay = the_data.GetInt32("TaxPay");
        tax_year = the_data.GetInt32("TaxYear");
        // Must precede WithPush. ResolveIncome clears all withdrawals when specified amount is not
        // chosen.
        income = the_data.GetInt32("Income");
        // The dop setter has already run ResolveDate, so AgeIncome and AgeStop hold their real
        // values here.
        if(PanelIncAmount.Enabled) WithPush(the_data);
        if(PanelIncRider.Enabled) {
          rider_age = the_data.GetInt32("RiderAge");
        }
      }
    }

    /// <summary>
    /// Forwards a help request from the FormView child to this form's own callback.
    /// </summary>
    private void SubShowHelpFile(String anchor) {
      ShowHelpFile(anchor);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if(disposing) {
        if(components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.PushCancel = new System.Windows.Forms.Button();
      this.PushOK = new System.Windows.Forms.Button();
      this.TextAmount = new System.Windows.Forms.TextBox();
      this.LabelAmount = new System.Windows.Forms.Label();
      this.GroupTaxPay = new System.Windows.Forms.GroupBox();
      this.RadioPayDistribution = new System.Windows.Forms.RadioButton();
      this.RadioPayCredit = new System.Windows.Forms.RadioButton();
      this.RadioPayAsset = new System.Windows.Forms.RadioButton();
      this.PanelPaySpecial = new System.Windows.Forms.Panel();
      this.RadioPaySpecial = new System.Windows.Forms.RadioButton();
      this.PushPaySpecial = new System.Windows.Forms.Button();
      this.GroupTaxYear = new System.Windows.Forms.GroupBox();
      this.RadioYearSpecial = new System.Windows.Forms.RadioButton();
      this.RadioYearCurrent = new System.Windows.Forms.RadioButton();
      this.GroupIncome = new System.Windows.Forms.GroupBox();
      this.PanelIncRider = new System.Windows.Forms.Panel();
      this.TextIncRiderAge = new System.Windows.Forms.TextBox();
      this.LabelIncRiderAge = new System.Windows.Forms.Label();
      this.PanelIncAmount = new System.Windows.Forms.Panel();
      this.PushIncAmount = new System.Windows.Forms.Button();
      this.RadioIncRider = new System.Windows.Forms.RadioButton();
      this.RadioIncAmount = new System.Windows.Forms.RadioButton();
      this.RadioIncNone = new System.Windows.Forms.RadioButton();
      this.PushHelp = new System.Windows.Forms.Button();
      this.TextDescription = new System.Windows.Forms.TextBox();
      this.LabelDescription = new System.Windows.Forms.Label();
      this.PushFindAmount = new System.Windows.Forms.Button();
      this.GroupProduct = new System.Windows.Forms.GroupBox();
      this.TextProduct = new System.Windows.Forms.Label();
      this.TextCompany = new System.Windows.Forms.Label();
      this.labelCompany = new System.Windows.Forms.Label();
      this.TextProdHasRider = new System.Windows.Forms.Label();
      this.LabelProdHasRider = new System.Windows.Forms.Label();
      this.TextProdSurrYears = new System.Windows.Forms.Label();
      this.LabelProdSurrYears = new System.Windows.Forms.Label();
      this.TextProdBonusPrem = new System.Windows.Forms.Label();
      this.LabelProdBonusPrem = new System.Windows.Forms.Label();
      this.TextProdBonusRate = new System.Windows.Forms.Label();
      this.LabelProdBonusRate = new System.Windows.Forms.Label();
      this.TextProdIntRate = new System.Windows.Forms.Label();
      this.LabelProdIntRate = new System.Windows.Forms.Label();
      this.TextProdPremRange = new System.Windows.Forms.Label();
      this.LabelProdPremRange = new System.Windows.Forms.Label();
      this.PushProduct = new System.Windows.Forms.Button();
      this.LabelProduct = new System.Windows.Forms.Label();
      this.LabelYear = new System.Windows.Forms.Label();
      this.DropYear = new System.Windows.Forms.ComboBox();
      this.CheckAllAvailable = new System.Windows.Forms.CheckBox();
      this.GroupTaxPay.SuspendLayout();
      this.PanelPaySpecial.SuspendLayout();
      this.GroupTaxYear.SuspendLayout();
      this.GroupIncome.SuspendLayout();
      this.PanelIncRider.SuspendLayout();
      this.PanelIncAmount.SuspendLayout();
      this.GroupProduct.SuspendLayout();
      this.SuspendLayout();
      // 
      // PushCancel
      // 
      this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.PushCancel.Location = new System.Drawing.Point(196, 528);
      this.PushCancel.Name = "PushCancel";
      this.PushCancel.Size = new System.Drawing.Size(64, 24);
      this.PushCancel.TabIndex = 13;
      this.PushCancel.Text = "Cancel";
      // 
      // PushOK
      // 
      this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.PushOK.Location = new System.Drawing.Point(124, 528);
      this.PushOK.Name = "PushOK";
      this.PushOK.Size = new System.Drawing.Size(64, 24);
      this.PushOK.TabIndex = 12;
      this.PushOK.Text = "OK";
      // 
      // TextAmount
      // 
      this.TextAmount.Location = new System.Drawing.Point(88, 36);
      this.TextAmount.Name = "TextAmount";
      this.TextAmount.Size = new System.Drawing.Size(84, 20);
      this.TextAmount.TabIndex = 3;
      this.TextAmount.Text = "";
      this.TextAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextAmount.Leave += new System.EventHandler(this.TextAmount_Leave);
      this.TextAmount.Enter += new System.EventHandler(this.TextAmount_Enter);
      // 
      // LabelAmount
      // 
      this.LabelAmount.Location = new System.Drawing.Point(12, 40);
      this.LabelAmount.Name = "LabelAmount";
      this.LabelAmount.Size = new System.Drawing.Size(72, 16);
      this.LabelAmount.TabIndex = 2;
      this.LabelAmount.Text = "Amount";
      // 
      // GroupTaxPay
      // 
      this.GroupTaxPay.Controls.Add(this.RadioPayDistribution);
      this.GroupTaxPay.Controls.Add(this.RadioPayCredit);
      this.GroupTaxPay.Controls.Add(this.RadioPayAsset);
      this.GroupTaxPay.Controls.Add(this.PanelPaySpecial);
      this.GroupTaxPay.Location = new System.Drawing.Point(8, 240);
      this.GroupTaxPay.Name = "GroupTaxPay";
      this.GroupTaxPay.Size = new System.Drawing.Size(368, 112);
      this.GroupTaxPay.TabIndex = 9;
      this.GroupTaxPay.TabStop = false;
      this.GroupTaxPay.Text = "Tax Strategy";
      // 
      // RadioPayDistribution
      // 
      this.RadioPayDistribution.Location = new System.Drawing.Point(12, 64);
      this.RadioPayDistribution.Name = "RadioPayDistribution";
      this.RadioPayDistribution.Size = new System.Drawing.Size(152, 16);
      this.RadioPayDistribution.TabIndex = 2;
      this.RadioPayDistribution.Text = "Use a distribution";
      // 
      // RadioPayCredit
      // 
      this.RadioPayCredit.Location = new System.Drawing.Point(12, 44);
      this.RadioPayCredit.Name = "RadioPayCredit";
      this.RadioPayCredit.Size = new System.Drawing.Size(152, 16);
      this.RadioPayCredit.TabIndex = 1;
      this.RadioPayCredit.Text = "Use equity line of credit";
      // 
      // RadioPayAsset
      // 
      this.RadioPayAsset.Location = new System.Drawing.Point(12, 24);
      this.RadioPayAsset.Name = "RadioPayAsset";
      this.RadioPayAsset.Size = new System.Drawing.Size(152, 16);
      this.RadioPayAsset.TabIndex = 0;
      this.RadioPayAsset.Text = "Use current assets";
      // 
      // PanelPaySpecial
      // 
      this.PanelPaySpecial.Controls.Add(this.RadioPaySpecial);
      this.PanelPaySpecial.Controls.Add(this.PushPaySpecial);
      this.PanelPaySpecial.Location = new System.Drawing.Point(8, 80);
      this.PanelPaySpecial.Name = "PanelPaySpecial";
      this.PanelPaySpecial.Size = new System.Drawing.Size(228, 24);
      this.PanelPaySpecial.TabIndex = 3;
      // 
      // RadioPaySpecial
      // 
      this.RadioPaySpecial.Location = new System.Drawing.Point(4, 4);
      this.RadioPaySpecial.Name = "RadioPaySpecial";
      this.RadioPaySpecial.Size = new System.Drawing.Size(152, 16);
      this.RadioPaySpecial.TabIndex = 0;
      this.RadioPaySpecial.Text = "Use special 2009 strategy";
      // 
      // PushPaySpecial
      // 
      this.PushPaySpecial.Location = new System.Drawing.Point(160, 0);
      this.PushPaySpecial.Name = "PushPaySpecial";
      this.PushPaySpecial.Size = new System.Drawing.Size(64, 24);
      this.PushPaySpecial.TabIndex = 1;
      this.PushPaySpecial.Text = "Explain";
      this.PushPaySpecial.Click += new System.EventHandler(this.PushPaySpecial_Click);
      // 
      // GroupTaxYear
      // 
      this.GroupTaxYear.Controls.Add(this.RadioYearSpecial);
      this.GroupTaxYear.Controls.Add(this.RadioYearCurrent);
      this.GroupTaxYear.Location = new System.Drawing.Point(8, 356);
      this.GroupTaxYear.Name = "GroupTaxYear";
      this.GroupTaxYear.Size = new System.Drawing.Size(368, 68);
      this.GroupTaxYear.TabIndex = 10;
      this.GroupTaxYear.TabStop = false;
      this.GroupTaxYear.Text = "Tax Year";
      // 
      // RadioYearSpecial
      // 
      this.RadioYearSpecial.Location = new System.Drawing.Point(12, 44);
      this.RadioYearSpecial.Name = "RadioYearSpecial";
      this.RadioYearSpecial.Size = new System.Drawing.Size(152, 16);
      this.RadioYearSpecial.TabIndex = 1;
      this.RadioYearSpecial.Text = "Pay in 2011 and 2012";
      // 
      // RadioYearCurrent
      // 
      this.RadioYearCurrent.Location = new System.Drawing.Point(12, 24);
      this.RadioYearCurrent.Name = "RadioYearCurrent";
      this.RadioYearCurrent.Size = new System.Drawing.Size(152, 16);
      this.RadioYearCurrent.TabIndex = 0;
      this.RadioYearCurrent.Text = "Pay in current tax year";
      // 
      // GroupIncome
      // 
      this.GroupIncome.Controls.Add(this.PanelIncRider);
      this.GroupIncome.Controls.Add(this.PanelIncAmount);
      this.GroupIncome.Controls.Add(this.RadioIncRider);
      this.GroupIncome.Controls.Add(this.RadioIncAmount);
      this.GroupIncome.Controls.Add(this.RadioIncNone);
      this.GroupIncome.Location = new System.Drawing.Point(8, 428);
      this.GroupIncome.Name = "GroupIncome";
      this.GroupIncome.Size = new System.Drawing.Size(368, 96);
      this.GroupIncome.TabIndex = 11;
      this.GroupIncome.TabStop = false;
      this.GroupIncome.Text = "Income Options";
      // 
      // PanelIncRider
      // 
      this.PanelIncRider.Controls.Add(this.TextIncRiderAge);
      this.PanelIncRider.Controls.Add(this.LabelIncRiderAge);
      this.PanelIncRider.Location = new System.Drawing.Point(244, 68);
      this.PanelIncRider.Name = "PanelIncRider";
      this.PanelIncRider.Size = new System.Drawing.Size(116, 24);
      this.PanelIncRider.TabIndex = 4;
      // 
      // TextIncRiderAge
      // 
      this.TextIncRiderAge.Location = new System.Drawing.Point(88, 0);
      this.TextIncRiderAge.MaxLength = 2;
      this.TextIncRiderAge.Name = "TextIncRiderAge";
      this.TextIncRiderAge.Size = new System.Drawing.Size(24, 20);
      this.TextIncRiderAge.TabIndex = 1;
      this.TextIncRiderAge.Text = "";
      this.TextIncRiderAge.Leave += new System.EventHandler(this.TextIncRiderAge_Leave);
      // 
      // LabelIncRiderAge
      // 
      this.LabelIncRiderAge.Location = new System.Drawing.Point(4, 4);
      this.LabelIncRiderAge.Name = "LabelIncRiderAge";
      this.LabelIncRiderAge.Size = new System.Drawing.Size(80, 16);
      this.LabelIncRiderAge.TabIndex = 0;
      this.LabelIncRiderAge.Text = "Begin at age";
      // 
      // PanelIncAmount
      // 
      this.PanelIncAmount.Controls.Add(this.PushIncAmount);
      this.PanelIncAmount.Location = new System.Drawing.Point(164, 44);
      this.PanelIncAmount.Name = "PanelIncAmount";
      this.PanelIncAmount.Size = new System.Drawing.Size(72, 24);
      this.PanelIncAmount.TabIndex = 2;
      // 
      // PushIncAmount
      // 
      this.PushIncAmount.Location = new System.Drawing.Point(4, 0);
      this.PushIncAmount.Name = "PushIncAmount";
      this.PushIncAmount.Size = new System.Drawing.Size(64, 24);
      this.PushIncAmount.TabIndex = 0;
      this.PushIncAmount.Text = "View";
      this.PushIncAmount.Click += new System.EventHandler(this.PushIncAmount_Click);
      // 
      // RadioIncRider
      // 
      this.RadioIncRider.Location = new System.Drawing.Point(12, 72);
      this.RadioIncRider.Name = "RadioIncRider";
      this.RadioIncRider.Size = new System.Drawing.Size(224, 16);
      this.RadioIncRider.TabIndex = 3;
      this.RadioIncRider.Text = "Guaranteed Lifetime Income Rider";
      this.RadioIncRider.CheckedChanged += new System.EventHandler(this.RadioIncRider_CheckedChanged);
      // 
      // RadioIncAmount
      // 
      this.RadioIncAmount.Location = new System.Drawing.Point(12, 48);
      this.RadioIncAmount.Name = "RadioIncAmount";
      this.RadioIncAmount.Size = new System.Drawing.Size(152, 16);
      this.RadioIncAmount.TabIndex = 1;
      this.RadioIncAmount.Text = "Specified Amount";
      this.RadioIncAmount.CheckedChanged += new System.EventHandler(this.RadioIncAmount_CheckedChanged);
      // 
      // RadioIncNone
      // 
      this.RadioIncNone.Location = new System.Drawing.Point(12, 24);
      this.RadioIncNone.Name = "RadioIncNone";
      this.RadioIncNone.Size = new System.Drawing.Size(152, 16);
      this.RadioIncNone.TabIndex = 0;
      this.RadioIncNone.Text = "None";
      this.RadioIncNone.CheckedChanged += new System.EventHandler(this.RadioIncNone_CheckedChanged);
      // 
      // PushHelp
      // 
      this.PushHelp.Location = new System.Drawing.Point(304, 528);
      this.PushHelp.Name = "PushHelp";
      this.PushHelp.Size = new System.Drawing.Size(64, 24);
      this.PushHelp.TabIndex = 14;
      this.PushHelp.Text = "Help";
      this.PushHelp.Click += new System.EventHandler(this.PushHelp_Click);
      // 
      // TextDescription
      // 
      this.TextDescription.Location = new System.Drawing.Point(88, 8);
      this.TextDescription.MaxLength = 24;
      this.TextDescription.Name = "TextDescription";
      this.TextDescription.Size = new System.Drawing.Size(208, 20);
      this.TextDescription.TabIndex = 1;
      this.TextDescription.Text = "";
      // 
      // LabelDescription
      // 
      this.LabelDescription.Location = new System.Drawing.Point(12, 12);
      this.LabelDescription.Name = "LabelDescription";
      this.LabelDescription.Size = new System.Drawing.Size(72, 16);
      this.LabelDescription.TabIndex = 0;
      this.LabelDescription.Text = "Description";
      // 
      // PushFindAmount
      // 
      this.PushFindAmount.Location = new System.Drawing.Point(304, 36);
      this.PushFindAmount.Name = "PushFindAmount";
      this.PushFindAmount.Size = new System.Drawing.Size(64, 24);
      this.PushFindAmount.TabIndex = 5;
      this.PushFindAmount.Tag = "FindAmount";
      this.PushFindAmount.Text = "Optimize";
      // 
      // GroupProduct
      // 
      this.GroupProduct.Controls.Add(this.TextProduct);
      this.GroupProduct.Controls.Add(this.TextCompany);
      this.GroupProduct.Controls.Add(this.labelCompany);
      this.GroupProduct.Controls.Add(this.TextProdHasRider);
      this.GroupProduct.Controls.Add(this.LabelProdHasRider);
      this.GroupProduct.Controls.Add(this.TextProdSurrYears);
      this.GroupProduct.Controls.Add(this.LabelProdSurrYears);
      this.GroupProduct.Controls.Add(this.TextProdBonusPrem);
      this.GroupProduct.Controls.Add(this.LabelProdBonusPrem);
      this.GroupProduct.Controls.Add(this.TextProdBonusRate);
      this.GroupProduct.Controls.Add(this.LabelProdBonusRate);
      this.GroupProduct.Controls.Add(this.TextProdIntRate);
      this.GroupProduct.Controls.Add(this.LabelProdIntRate);
      this.GroupProduct.Controls.Add(this.TextProdPremRange);
      this.GroupProduct.Controls.Add(this.LabelProdPremRange);
      this.GroupProduct.Controls.Add(this.PushProduct);
      this.GroupProduct.Controls.Add(this.LabelProduct);
      this.GroupProduct.Location = new System.Drawing.Point(8, 92);
      this.GroupProduct.Name = "GroupProduct";
      this.GroupProduct.Size = new System.Drawing.Size(368, 144);
      this.GroupProduct.TabIndex = 8;
      this.GroupProduct.TabStop = false;
      this.GroupProduct.Text = "Product";
      // 
      // TextProduct
      // 
      this.TextProduct.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.TextProduct.Location = new System.Drawing.Point(80, 44);
      this.TextProduct.Name = "TextProduct";
      this.TextProduct.Size = new System.Drawing.Size(208, 16);
      this.TextProduct.TabIndex = 3;
      // 
      // TextCompany
      // 
      this.TextCompany.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.TextCompany.Location = new System.Drawing.Point(80, 24);
      this.TextCompany.Name = "TextCompany";
      this.TextCompany.Size = new System.Drawing.Size(208, 16);
      this.TextCompany.TabIndex = 1;
      // 
      // labelCompany
      // 
      this.labelCompany.Location = new System.Drawing.Point(4, 24);
      this.labelCompany.Name = "labelCompany";
      this.labelCompany.Size = new System.Drawing.Size(72, 16);
      this.labelCompany.TabIndex = 0;
      this.labelCompany.Text = "Company";
      // 
      // TextProdHasRider
      // 
      this.TextProdHasRider.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextProdHasRider.Location = new System.Drawing.Point(176, 128);
      this.TextProdHasRider.Name = "TextProdHasRider";
      this.TextProdHasRider.Size = new System.Drawing.Size(108, 12);
      this.TextProdHasRider.TabIndex = 15;
      this.TextProdHasRider.Text = "No";
      this.TextProdHasRider.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelProdHasRider
      // 
      this.LabelProdHasRider.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelProdHasRider.Location = new System.Drawing.Point(84, 128);
      this.LabelProdHasRider.Name = "LabelProdHasRider";
      this.LabelProdHasRider.Size = new System.Drawing.Size(92, 12);
      this.LabelProdHasRider.TabIndex = 14;
      this.LabelProdHasRider.Text = "Income Rider:";
      // 
      // TextProdSurrYears
      // 
      this.TextProdSurrYears.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextProdSurrYears.Location = new System.Drawing.Point(176, 116);
      this.TextProdSurrYears.Name = "TextProdSurrYears";
      this.TextProdSurrYears.Size = new System.Drawing.Size(108, 12);
      this.TextProdSurrYears.TabIndex = 13;
      this.TextProdSurrYears.Text = "0 Years";
      this.TextProdSurrYears.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelProdSurrYears
      // 
      this.LabelProdSurrYears.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelProdSurrYears.Location = new System.Drawing.Point(84, 116);
      this.LabelProdSurrYears.Name = "LabelProdSurrYears";
      this.LabelProdSurrYears.Size = new System.Drawing.Size(92, 12);
      this.LabelProdSurrYears.TabIndex = 12;
      this.LabelProdSurrYears.Text = "Surrender Charges:";
      // 
      // TextProdBonusPrem
      // 
      this.TextProdBonusPrem.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextProdBonusPrem.Location = new System.Drawing.Point(176, 104);
      this.TextProdBonusPrem.Name = "TextProdBonusPrem";
      this.TextProdBonusPrem.Size = new System.Drawing.Size(108, 12);
      this.TextProdBonusPrem.TabIndex = 11;
      this.TextProdBonusPrem.Text = "0.000%";
      this.TextProdBonusPrem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelProdBonusPrem
      // 
      this.LabelProdBonusPrem.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelProdBonusPrem.Location = new System.Drawing.Point(84, 104);
      this.LabelProdBonusPrem.Name = "LabelProdBonusPrem";
      this.LabelProdBonusPrem.Size = new System.Drawing.Size(92, 12);
      this.LabelProdBonusPrem.TabIndex = 10;
      this.LabelProdBonusPrem.Text = "Premium Bonus:";
      // 
      // TextProdBonusRate
      // 
      this.TextProdBonusRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextProdBonusRate.Location = new System.Drawing.Point(176, 92);
      this.TextProdBonusRate.Name = "TextProdBonusRate";
      this.TextProdBonusRate.Size = new System.Drawing.Size(108, 12);
      this.TextProdBonusRate.TabIndex = 9;
      this.TextProdBonusRate.Text = "0.000%";
      this.TextProdBonusRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelProdBonusRate
      // 
      this.LabelProdBonusRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelProdBonusRate.Location = new System.Drawing.Point(84, 92);
      this.LabelProdBonusRate.Name = "LabelProdBonusRate";
      this.LabelProdBonusRate.Size = new System.Drawing.Size(92, 12);
      this.LabelProdBonusRate.TabIndex = 8;
      this.LabelProdBonusRate.Text = "Interest Bonus:";
      // 
      // TextProdIntRate
      // 
      this.TextProdIntRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextProdIntRate.Location = new System.Drawing.Point(176, 80);
      this.TextProdIntRate.Name = "TextProdIntRate";
      this.TextProdIntRate.Size = new System.Drawing.Size(108, 12);
      this.TextProdIntRate.TabIndex = 7;
      this.TextProdIntRate.Text = "0.000%";
      this.TextProdIntRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelProdIntRate
      // 
      this.LabelProdIntRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelProdIntRate.Location = new System.Drawing.Point(84, 80);
      this.LabelProdIntRate.Name = "LabelProdIntRate";
      this.LabelProdIntRate.Size = new System.Drawing.Size(92, 12);
      this.LabelProdIntRate.TabIndex = 6;
      this.LabelProdIntRate.Text = "Interest Rate:";
      // 
      // TextProdPremRange
      // 
      this.TextProdPremRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.TextProdPremRange.Location = new System.Drawing.Point(176, 68);
      this.TextProdPremRange.Name = "TextProdPremRange";
      this.TextProdPremRange.Size = new System.Drawing.Size(108, 12);
      this.TextProdPremRange.TabIndex = 5;
      this.TextProdPremRange.Text = "$0 to $0";
      this.TextProdPremRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelProdPremRange
      // 
      this.LabelProdPremRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.LabelProdPremRange.Location = new System.Drawing.Point(84, 68);
      this.LabelProdPremRange.Name = "LabelProdPremRange";
      this.LabelProdPremRange.Size = new System.Drawing.Size(92, 12);
      this.LabelProdPremRange.TabIndex = 4;
      this.LabelProdPremRange.Text = "Premium Range:";
      // 
      // PushProduct
      // 
      this.PushProduct.Location = new System.Drawing.Point(296, 28);
      this.PushProduct.Name = "PushProduct";
      this.PushProduct.Size = new System.Drawing.Size(64, 24);
      this.PushProduct.TabIndex = 16;
      this.PushProduct.Text = "Select";
      this.PushProduct.Click += new System.EventHandler(this.PushProduct_Click);
      // 
      // LabelProduct
      // 
      this.LabelProduct.Location = new System.Drawing.Point(4, 44);
      this.LabelProduct.Name = "LabelProduct";
      this.LabelProduct.Size = new System.Drawing.Size(72, 16);
      this.LabelProduct.TabIndex = 2;
      this.LabelProduct.Text = "Product";
      // 
      // LabelYear
      // 
      this.LabelYear.Location = new System.Drawing.Point(12, 68);
      this.LabelYear.Name = "LabelYear";
      this.LabelYear.Size = new System.Drawing.Size(72, 16);
      this.LabelYear.TabIndex = 6;
      this.LabelYear.Text = "Year";
      // 
      // DropYear
      // 
      this.DropYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.DropYear.Location = new System.Drawing.Point(88, 64);
      this.DropYear.Name = "DropYear";
      this.DropYear.Size = new System.Drawing.Size(60, 21);
      this.DropYear.TabIndex = 7;
      this.DropYear.SelectedIndexChanged += new System.EventHandler(this.DropYear_SelectedIndexChanged);
      // 
      // CheckAllAvailable
      // 
      this.CheckAllAvailable.Location = new System.Drawing.Point(180, 40);
      this.CheckAllAvailable.Name = "CheckAllAvailable";
      this.CheckAllAvailable.Size = new System.Drawing.Size(116, 16);
      this.CheckAllAvailable.TabIndex = 4;
      this.CheckAllAvailable.Text = "All Available";
      this.CheckAllAvailable.CheckedChanged += new System.EventHandler(this.CheckAllAvailable_CheckedChanged);
      // 
      // FormConversion
      // 
      this.AcceptButton = this.PushOK;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.PushCancel;
      this.ClientSize = new System.Drawing.Size(382, 556);
      this.ControlBox = false;
      this.Controls.Add(this.CheckAllAvailable);
      this.Controls.Add(this.DropYear);
      this.Controls.Add(this.LabelYear);
      this.Controls.Add(this.GroupProduct);
      this.Controls.Add(this.PushFindAmount);
      this.Controls.Add(this.TextDescription);
      this.Controls.Add(this.TextAmount);
      this.Controls.Add(this.LabelDescription);
      this.Controls.Add(this.PushHelp);
      this.Controls.Add(this.GroupIncome);
      this.Controls.Add(this.GroupTaxYear);
      this.Controls.Add(this.GroupTaxPay);
      this.Controls.Add(this.LabelAmount);
      this.Controls.Add(this.PushCancel);
      this.Controls.Add(this.PushOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormConversion";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Roth Conversion";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.FormConversion_Closing);
      this.Load += new System.EventHandler(this.FormConversion_Load);
      this.GroupTaxPay.ResumeLayout(false);
      this.PanelPaySpecial.ResumeLayout(false);
      this.GroupTaxYear.ResumeLayout(false);
      this.GroupIncome.ResumeLayout(false);
      this.PanelIncRider.ResumeLayout(false);
      this.PanelIncAmount.ResumeLayout(false);
      this.GroupProduct.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Sizes the form by GrowRate first, then loads the saved settings under IName and applies them
    /// to the form.
    /// </summary>
    private void FormConversion_Load(object sender, System.EventArgs e) {
      TheSizer.Update(GrowRate);
      TheSizer.FormSize(GrowRate);
      Init.FileLoad(IName);
      Init.FormLoad(this);
    }

    private void FormConversion_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
      // Validate only on OK, in this order: description, product, then amount. Cancel closes
      // without checks.
      if(DialogResult == DialogResult.OK) {

        if(TextDescription.Text.Trim().Length == 0) {
          MessageBox.Show(this, "Enter the description", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
          TextDescription.Focus();
          e.Cancel = true;

        } else if(TheItem == null) {
          MessageBox.Show(this, "Select a product", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
          PushProduct.Focus();
          e.Cancel = true;

        } else if(!CheckAllAvailable.Checked) {
          decimal the_amount = Library.TextForm.GetDecimal(TextAmount.Text);
          // Zero also covers text that parses to nothing.
          if(the_amount == 0) {
            MessageBox.Show(this, "Enter the amount", "Error",
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
            TextAmount.Focus();
            e.Cancel = true;

          } else {
            decimal the_min = TheItem.PremMin;
            decimal the_max = TheItem.PremMax;
            // The amount must lie within the selected product's premium range, inclusive.
            if(the_amount < the_min || the_amount > the_max) {
              String the_caption = "Error";
              String the_text = "The selected product requires an amount from " +
                                   Library.TextForm.SetDollar(the_min, 0) + " to " +
                                   Library.TextForm.SetDollar(the_max, 0);
              MessageBox.Show(this, the_text, the_caption,
                              MessageBoxButtons.OK, MessageBoxIcon.Warning);
              TextAmount.Focus();
              e.Cancel = true;
            }
          }
        }
      }
      // Window settings are saved on any close that is not blocked, including Cancel.
      if(!e.Cancel) {
        Init.FormSave(this);
        Init.FileSave(IName);
      }
    }

    private void TextAmount_Enter(object sender, System.EventArgs e) {
        // Show the bare number for editing. Leave reformats it as dollars.
        TextAmount.Text = Library.TextForm.GetDecimal(TextAmount.Text).ToString();
    }

    /// <summary>
    /// Turns the bare number back into whole-dollar text. TextAmount_Enter strips it again on the
    /// next visit.
    /// </summary>
    private void TextAmount_Leave(object sender, System.EventArgs e) {
        TextAmount.Text = Library.TextForm.SetDollar(Library.TextForm.GetDecimal(TextAmount.Text), 0);
    }

    private void CheckAllAvailable_CheckedChanged(object sender, System.EventArgs e) {
      ResolveAllAvailable();
    }

    /// <summary>
    /// Offers only the products available for this client at the current date. If none are
    /// available, a warning is shown and the selection is left unchanged.
    /// </summary>
    private void PushProduct_Click(object sender, System.EventArgs e) {
      ProdList the_list = MakeProdList();
      int n = the_list.Count;
      if(n == 0) {
        MessageBox.Show(this, "There are no products available for this client.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      int index = -1;
      // Preselect the current product when it is still in the list. -1 means no preselection.
      if(TheItem != null) {
        for(int i = 0; i < n; i += 1) {
          // Product ids are compared without regard to case here, in RefreshProduct and in
          // FindProdItem.
          if(String.Compare(the_list[i].ProductIndex, TheItem.ProductIndex, true) == 0) {
            index = i;
            break;
          }
        }
      }
      FormSelect form = new FormSelect(GrowRate, the_list, index);
      form.Init.Parent = Init;
      if(form.ShowDialog(this) == DialogResult.OK) {
        // Selected indexes into the same list passed to FormSelect.
        TheItem = the_list[form.Selected];
        // Refreshes the labels and the rider radio. If the new product has no rider, a rider
        // income choice drops to None.
        ResolveProduct();
      }
    }

    /// <summary>
    /// Each year change recomputes the ages, refetches the product and re-applies the tax and
    /// income choices.
    /// </summary>
    private void DropYear_SelectedIndexChanged(object sender, System.EventArgs e) {
      ResolveDate();
    }

    private void PushHelp_Click(object sender, System.EventArgs e) {
      if(ShowHelpFile != null) {
        ShowHelpFile("Conversion");
      }
    }

    private void PushPaySpecial_Click(object sender, System.EventArgs e) {

    }

    /// <summary>
    /// CheckedChanged fires on both the radio that is turned off and the one that is turned on, so
    /// ResolveIncome runs twice per switch. It reads only the current state, so the second run
    /// gives the same result.
    /// </summary>
    private void RadioIncNone_CheckedChanged(object sender, System.EventArgs e) {
      ResolveIncome();
    }

    private void RadioIncAmount_CheckedChanged(object sender, System.EventArgs e) {
      ResolveIncome();
    }

    private void RadioIncRider_CheckedChanged(object sender, System.EventArgs e) {
      ResolveIncome();
    }

    /// <summary>
    /// The grid has one row per age. Example: AgeIncome 65 and AgeStop 100 give rows 65 to 99,
    /// which is 35 rows, read from and written to the same slots of withdrawal.
    /// </summary>
    private void PushIncAmount_Click(object sender, System.EventArgs e) {
      int i;
      FormView form = new FormView(GrowRate);
      form.ShowHelpFile += new Library.CallbackShowHelpFile(SubShowHelpFile);
      form.Init.Parent = Init;
      form.Text = "Roth Income";
      // One column of yearly withdrawals covering ages AgeIncome to AgeStop-1. Edits are copied
      // back only on OK.
      form.Reset(AgeIncome, AgeStop - 1);
      form.Add(new String [] {"Annual", "Withdrawal"}, 1, 0);
      for(i = AgeIncome; i < AgeStop; i += 1) {
        form[0, i] = withdrawal[i];
      }
      if(form.ShowDialog(this) == DialogResult.OK) {
        for(i = AgeIncome; i < AgeStop; i += 1) {
          withdrawal[i] = form[0, i];
        }
      }
    }

    private void TextIncRiderAge_Leave(object sender, System.EventArgs e) {
      // Assigning the property to itself clamps whatever was typed into the allowed range.
      rider_age = rider_age;
    }

    /// <summary>
    /// Runs both from the checkbox event and from the DataRoth setter. Unchecking resets the text
    /// to $0, which is why the setter writes the saved amount afterwards.
    /// </summary>
    private void ResolveAllAvailable() {
      if(CheckAllAvailable.Checked) {
        // Checking All Available discards the typed amount. Unchecking starts again at $0.
        TextAmount.Text = String.Empty;
        TextAmount.Enabled = false;

      } else {
        TextAmount.Enabled = true;
        TextAmount.Text = Library.TextForm.SetDollar(0, 0);
      }
    }

    /// <summary>
    /// Ties the date-bound options, the client ages and the product terms to the chosen year. It
    /// ends in RefreshProduct, which runs ResolveProduct and ResolveIncome in turn.
    /// </summary>
    private void ResolveDate() {
      DateTime the_date = dop;
      // The special payment option applies only to dates before 1 Dec 2009. It is unchecked before
      // being disabled so the re-apply below can pick a fallback.
      if(the_date < new DateTime(2009, 12, 1)) {
        RadioPaySpecial.Enabled = true;

      } else {
        RadioPaySpecial.Checked = false;
        RadioPaySpecial.Enabled = false;
      }
      // Re-apply the choice so it fits the new enabled state. If the special option was just
      // unchecked, no radio is checked, the getter returns -1, and the setter falls back to
      // current assets.
      tax_pay = tax_pay;
      // The special tax-year option applies only to dates in 2010.
      if(the_date.Year == 2010) {
        RadioYearSpecial.Enabled = true;

      } else {
        RadioYearSpecial.Checked = false;
        RadioYearSpecial.Enabled = false;
      }
      // Same re-apply for the tax year. When only RadioYearCurrent is enabled, the bitmask is 1
      // and it becomes checked.
      tax_year = tax_year;
      // Approximate birth date from ClientAge, replaced by ClientDOB when that value is present.
      DateTime the_dob = DateTime.Today.AddYears(-DataPerson.GetInt32("ClientAge"));
      if(DataPerson.TestValue("ClientDOB")) the_dob = DataPerson.GetDateTime("ClientDOB");
      // Example: a birth date that makes the client 58 on the chosen date gives AgeStart 58, and
      // AgeIncome is then max(60, 63), which is 63.
      AgeStart = Library.PersonAge.CalcAgeLast(the_dob, the_date);
      AgeStop = 100;
      // First income age is at least 60. Unless NoWait, it is also at least five years after the
      // start age. Example: start age 52 gives max(60, 57) = 60; start age 62 gives 67, or 62 with
      // NoWait.
      AgeIncome = System.Math.Max(60, AgeStart + (NoWait ? 0 : 5));
      // Product terms depend on the date, so the product is refetched every time the date changes.
      RefreshProduct();
    }

    private void RefreshProduct() {
      // Re-fetch the product's terms for the current date. If it is missing from the pool or
      // GetInfo throws, TheItem becomes null and the product is cleared.
      if(TheItem == null) return;
      ProdItem the_item = null;
      // Only the first pool entry with a matching id is tried. The loop stops after it even when
      // GetInfo throws.
      for(int i = 0, n = TheList.Count; i < n; i += 1) {
        PoolItem a_product = TheList[i];
        if(String.Compare(a_product.ProductIndex, TheItem.ProductIndex, true) != 0) continue;
        try {
          the_item = a_product.GetInfo(DataPerson, dop);
        } catch {
        }
        break;
      }
      TheItem = the_item;
      ResolveProduct();
    }

    /// <summary>
    /// Fills the product group from TheItem, or blanks it and greys the labels when TheItem is
    /// null. Either way, it then sets the rider radio's enabled state from the product.
    /// </summary>
    private void ResolveProduct() {
      bool has_rider = false;
      if(TheItem != null) {
        TextCompany.Text = TheItem.CompanyName;
        TextProduct.Text = TheItem.ProductName;
        LabelProdPremRange.Enabled = true;
        LabelProdIntRate.Enabled   = true;
        LabelProdBonusRate.Enabled = true;
        LabelProdBonusPrem.Enabled = true;
        LabelProdSurrYears.Enabled = true;
        LabelProdHasRider.Enabled  = true;
        String the_pr = Library.TextForm.SetDollar(TheItem.PremMin, 0) +
                        " to " + Library.TextForm.SetDollar(TheItem.PremMax, 0);
        String the_ir = String.Empty;
        // Indexed and variable products show a word instead of a rate, and IRate is displayed only
        // for the others.
        if(TheItem.IsIndexed)
          the_ir = "Indexed";
        else if(TheItem.IsVariable)
          the_ir = "Variable";
        else
          the_ir = Library.TextForm.SetPercent(TheItem.IRate, 3);
        String the_br = String.Empty;
        String the_bp = String.Empty;
        // Bonus fields stay blank when the rate is zero.
        if(TheItem.BonusRate > 0) the_br = Library.TextForm.SetPercent(TheItem.BonusRate, 3);
        if(TheItem.BonusPrem > 0) the_bp = Library.TextForm.SetPercent(TheItem.BonusPrem, 3);
        // Example: YearSurr 7 is shown as "7 Years".
        String the_sy = Library.TextForm.SetInteger(TheItem.YearSurr) + " Years";
        String the_ga = String.Empty;
        // Only a positive RiderIndex marks a product as having a rider.
        if(TheItem.RiderIndex > 0) {
          the_ga = TheItem.RiderName;
          has_rider = true;
        }
        TextProdPremRange.Text = the_pr;
        TextProdIntRate.Text   = the_ir;
        TextProdBonusRate.Text = the_br;
        TextProdBonusPrem.Text = the_bp;
        TextProdSurrYears.Text = the_sy;
        TextProdHasRider.Text  = the_ga;

      } else {
        TextCompany.Text        = String.Empty;
        TextProduct.Text        = String.Empty;
        TextProdPremRange.Text  = String.Empty;
        TextProdIntRate.Text    = String.Empty;
        TextProdBonusRate.Text  = String.Empty;
        TextProdBonusPrem.Text  = String.Empty;
        TextProdSurrYears.Text  = String.Empty;
        TextProdHasRider.Text   = String.Empty;

        LabelProdPremRange.Enabled = false;
        LabelProdIntRate.Enabled   = false;
        LabelProdBonusRate.Enabled = false;
        LabelProdBonusPrem.Enabled = false;
        LabelProdSurrYears.Enabled = false;
        LabelProdHasRider.Enabled  = false;
      }
      RadioIncRider.Enabled = has_rider;
      // Re-apply the income choice after RadioIncRider.Enabled changes. Disabling a radio does not
      // uncheck it, so the getter may still return 2. The setter then falls through to None, and
      // its ResolveIncome call updates the panels.
      income = income;
    }

    /// <summary>
    /// Enables at most one income panel, the one matching the checked radio. With None or no radio
    /// checked, both panels are off.
    /// </summary>
    private void ResolveIncome() {
      bool do_amount = false;
      bool do_rider = false;

      if(RadioIncAmount.Checked) do_amount = true;
      if(RadioIncRider.Checked)  do_rider = true;

      // The amount panel gates both the View button and whether DataRoth reads and writes
      // withdrawals.
      if(do_amount) {
        PanelIncAmount.Enabled = true;
      } else {
        // Leaving specified amount zeroes every withdrawal, so switching away loses them.
        WithClear();
        PanelIncAmount.Enabled = false;
      }

      if(do_rider) {
        PanelIncRider.Enabled = true;
        // Clamp the typed age now that the rider panel is active. The rider radio can only be
        // checked while a product with a rider is set.
        rider_age = rider_age;

      } else {
        // The rider age is blanked whenever the rider option is not chosen.
        TextIncRiderAge.Text = String.Empty;
        PanelIncRider.Enabled = false;
      }
    }

    /// <summary>
    /// A new list is built on each call, filtered by pool, client and the current date through
    /// ProdList.Build.
    /// </summary>
    private ProdList MakeProdList() {
      ProdList the_list = new ProdList();
      the_list.Build(TheList, DataPerson, dop);
      return the_list;
    }

    /// <summary>
    /// Searches the client- and date-filtered list, not the raw pool, so an id that is not offered
    /// at the current date gives null.
    /// </summary>
    private ProdItem FindProdItem(String p_index) {
      ProdItem the_item = null;
      // An empty index yields no product. Matching ignores case.
      if(p_index.Length > 0) {
        ProdList the_list = MakeProdList();
        for(int i = 0, n = the_list.Count; i < n; i += 1) {
          ProdItem a_product = the_list[i];
          if(String.Compare(p_index, a_product.ProductIndex, true) == 0) {
            the_item = a_product;
            break;
          }
        }
      }
      return the_item;
    }

    /// <summary>
    /// Zeroes all 100 slots, including those below AgeIncome that the grid and packets never touch.
    /// </summary>
    private void WithClear() {
      for(int i = 0; i < withdrawal.Length; i += 1) {
        withdrawal[i] = 0;
      }
    }

    private void WithPush(Library.Packet d) {
      // Only ages AgeIncome to AgeStop-1 are read. Earlier slots keep their prior values.
      for(int i = AgeIncome; i < AgeStop; i += 1) {
        withdrawal[i] = d.GetDecimal("Withdrawal", i);
      }
    }

    /// <summary>
    /// Writes one indexed "Withdrawal" entry per age from AgeIncome to 99. Ages below AgeIncome are
    /// not written, so what a reader finds there depends on the AgeIncome used at the time of
    /// writing.
    /// </summary>
    private void WithPull(Library.Packet d) {
      for(int i = AgeIncome; i < AgeStop; i += 1) {
        d["Withdrawal", i] = withdrawal[i];
      }
    }
  }
}
