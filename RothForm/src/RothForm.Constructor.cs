using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Library;
namespace RothForm {
  /// <summary>
  /// Form class displays our user interface.
  /// </summary>
  public partial class RothForm : BaseForm {
    private System.ComponentModel.Container components = null;

    //-----------------------------------------------------------------------------------
    //                              Form Events
    //-----------------------------------------------------------------------------------
    public RothForm() {
      // Required for Windows Form Designer support
      InitializeComponent();
      // Remove as much as possible
      CheckTaxProposedLimit.Checked = false;
      CheckTaxProposedLimit.Enabled = false;
      CheckTaxProposedLimit.Visible = false;
      CheckTaxProposedSurcharge.Checked = false;
      CheckTaxProposedSurcharge.Enabled = false;
      CheckTaxProposedSurcharge.Visible = false;
      AssemblyInfo info = new AssemblyInfo();
      VNum = info.Version.ToString();
      Comment = info.Description;
      RPath = info.RPath;
      VNum = "3";
      RName = "RothForm.NETRes";
      TheSizer = new Sizer(this);
      // Remove dynamic controls from sizer
      TheSizer.Remove(GroupBefore);
      TheSizer.Remove(GroupAfter);
      Init = new Library.InitFile();
      Profile = new Library.ProdProfile();
      DataDescribe = new Library.Packet();
      DataDescribe.Tag = "Describe";
      DataPerson = new Library.Packet();
      DataPerson.Tag = "Person";
      DataIn = new Library.Packet();
      DataIn.Tag = "In";
      DataOut = new Library.Packet();
      DataOut.Tag = "Out";
      DataOptPrint = new Library.Packet();
      DataOptPrint.Tag = "OptPrint";
      DataOptGraph = new Library.Packet();
      DataOptGraph.Tag = "OptGraph";
      FindIn = new Library.Packet();
      FindOut = new Library.Packet();
      TheGraph = new Library.Graph();
      GraphIncomeBefore = new Library.Graph();
      GraphIncomeAfter = new Library.Graph();
      GraphBalanceBefore = new Library.Graph();
      GraphBalanceAfter = new Library.Graph();
      GraphTaxBefore = new Library.Graph();
      // Only the two tax graphs get a Tag of true; the income and balance graphs leave Tag unset.
      GraphTaxBefore.Tag = true;
      GraphTaxAfter = new Library.Graph();
      GraphTaxAfter.Tag = true;
      TheCanvas = new Library.Canvas();
      string[] printers = TheCanvas.Printers;
      // With no printer list, printing and PDF output are both disabled, and the printer drop-down
      // is left empty.
      if (printers == null) {
        DropPrinter.Enabled = false;
        PushPrint.Enabled = false;
        PushPDF.Enabled = false;
      }
      else {
        int last = printers.Length;
        for (int index = 0; index < last; index++) {
          DropPrinter.Items.Add(printers[index]);
        }
      }

      //-------------------------------------
      // Internal lists and configuration
      //-------------------------------------
      TheAge = new Library.MyAge();
      TheState = new Library.MyState();
      TheStore = new Library.MyStore();
      Library.ResLoad resload = new ResLoad();
      Library.InitFile ini = new Library.InitFile();
      try {
        // Any failure to load or parse the embedded settings is swallowed, leaving ini empty so
        // every default below applies.
        ini.FileText(resload.LoadString(RPath + RName + "|Initialize.Init"));
      }
      catch {
      }
      // NoProxy is the default when ModeModule is absent; any nonzero ModeModule value selects
      // Manual.
      this.p_mode = ProxyMode.NoProxy;
      if (ini.Exists("ModeModule")) {
        if (ini.GetInt32("ModeModule") == 0)
          this.p_mode = ProxyMode.NoProxy;
        else
          this.p_mode = ProxyMode.Manual;
      }
      // Browser Proxy Login Instance
      this.p_setup = null;
      this.s_list = null;
      // Initialize with default values that normally will be overridden by ini where
      // these values can be set. This covers cases where newer DLL is used with older
      // ini or ini is missing the new entry
      this.NameCompany = "TelnoVio, Inc.";
      this.NameProduct = "Roth Conversion";
      if (ini.Exists("NameCompany"))
        this.NameCompany = ini.GetString("NameCompany");
      if (ini.Exists("NameProduct"))
        this.NameProduct = ini.GetString("NameProduct");
      // Initialize with default values that normally will be overridden by ini where
      // these values can be set. This covers cases where newer DLL is used with older
      // ini or ini is missing the new entry
      this.DefaultState = "NM";
      if (ini.Exists("DefaultState"))
        this.DefaultState = ini.GetString("DefaultState");
      // Initialize with default values that are overridden by ini values
      this.ServiceURL = "http://telnovio.net/Service/Service.asmx";
      this.ServiceTimeout = 15000;
      this.ServiceGate = "SSL";
      this.ServiceKey = "SSL";
      if (ini.Exists("ServiceURL"))
        this.ServiceURL = ini.GetString("ServiceURL");
      if (ini.Exists("ServiceTimeout"))
        this.ServiceTimeout = ini.GetInt32("ServiceTimeout");
      if (ini.Exists("ServiceGate"))
        this.ServiceGate = ini.GetString("ServiceGate");
      if (ini.Exists("ServiceKey"))
        this.ServiceKey = ini.GetString("ServiceKey");
      // Initialize with default values that normally will be overridden by ini where
      // these values can be set. This covers cases where newer DLL is used with older
      // ini or ini is missing the new entry
      this.UpdateBuild = "SSL_Roth";
      this.UpdateDelay = "DayCount=30";
      if (ini.Exists("UpdateBuild"))
        this.UpdateBuild = ini.GetString("UpdateBuild");
      if (ini.Exists("UpdateDelay"))
        this.UpdateDelay = ini.GetString("UpdateDelay");
      // Update tracking always starts cleared here; only the build and delay settings come from
      // the ini.
      this.UpdateLast = 0;
      this.UpdateLapse = 0;
      this.UpdateNext = String.Empty;
      // If new version of DLL is called and product has not been upgraded ini may be missing one or more lines
      this.DisabledHead = String.Empty;
      this.DisabledBody = String.Empty;
      if (ini.Exists("DisabledHead"))
        this.DisabledHead = ini.GetString("DisabledHead");
      if (ini.Exists("DisabledBody"))
        this.DisabledBody = ini.GetString("DisabledBody");
      // Configure various <A> links that are overridable in .INI
      this.CompanyLink = new System.Collections.ArrayList();
      this.CompanyLink.Add("www.telnovio.com,http://www.telnovio.com");
      this.CompanyLink.Add("Order,https://telnovio.com/sales/mall/productpage.aspx");
      this.CompanyLink.Add("Support,mailto:tech.support@telnovio.com");
      // A CompanyLink entry replaces all defaults. An entry that is blank after trimming leaves
      // the list empty, and each '|' separated part is stored trimmed, in the "label,target" form
      // the defaults use.
      if (ini.Exists("CompanyLink")) {
        this.CompanyLink.Clear();
        string link_ini = ini.GetString("CompanyLink").Trim();
        if (link_ini.Length > 0) {
          string[] link_spaced = link_ini.Split('|');
          foreach (string spaced in link_spaced)
            this.CompanyLink.Add(spaced.Trim());
        }
      }
      // Additional data commonly added via INI for About dialog
      Info["NameCompany"] = this.NameCompany;
      Info["NameProduct"] = this.NameProduct;
      Info["ServiceURL"] = this.ServiceURL;
      // ServiceTimeout is stored as an int, so Info holds a boxed number here, not text.
      Info["ServiceTimeout"] = this.ServiceTimeout;
      Info["ServiceGate"] = this.ServiceGate;
      Info["ServiceKey"] = this.ServiceKey;
      Info["UpdateBuild"] = this.UpdateBuild;
      Info["UpdateDelay"] = this.UpdateDelay;
      Info["ResourceFile"] = RName;
      Info["About"] = "About.BMP";
      if (ini.Exists("_Comment"))
        Info["_Comment"] = ini.GetString("_Comment");
      if (ini.Exists("_Extension"))
        Info["_Extension"] = ini.GetString("_Extension");
      this.font_size = 0;
      this.CRecord = new CredRecord();
      this.CHelp = String.Empty;
      this.BetaRelease = new Packet();
      this.PName = "Generic.NETRes";
      this.pool_list = new PoolList(RPath);
      this.AutoExpire = false;
      // Custom data for this product
      client_notes = String.Empty;
      // Each spouse gets a separate quiz packet, so the two sets of answers are never shared.
      client_quiz = new Packet();
      spouse_quiz = new Packet();
      list_depend = new System.Collections.ArrayList();
      list_depend_max = 10;
      // Items received that produce taxable income
      client_security = new StreamIncome();
      client_benefit = new StreamIncome();
      client_salary = new StreamIncome();
      client_annuity = new StreamIncome();
      client_other = new StreamIncome();
      spouse_security = new StreamIncome();
      spouse_benefit = new StreamIncome();
      spouse_salary = new StreamIncome();
      spouse_annuity = new StreamIncome();
      spouse_other = new StreamIncome();
      // Items paid that produce income and refer to other non-conversion assets
      outlay_saving = new StreamOutlay();
      outlay_deposit = new StreamOutlay();
      outlay_annuity = new StreamOutlay();
      outlay_plan = new StreamOutlay();
      outlay_roth = new StreamOutlay();
      outlay_stock = new StreamOutlay();
      // Special list of users for Roth Conversion
      list_convert = new System.Collections.ArrayList();
      list_convert_max = 10;
      // Conversions input
      desired = new decimal[100];
      // 360 is the largest payment count accepted; the two rates are the largest asset and loan
      // rates, both expressed as percentages.
      pay_count_max = 360;
      max_rate_asset = 10.00m;
      max_rate_loan = 20.00m;
      //-----------
      // Regions
      //-----------
      graph_top = GroupBefore.Top;
      graph_left = GroupBefore.Left;
      graph_middle = GroupAfter.Left - GroupBefore.Right;
      // Right and bottom margins are distances from the panel edges, so they stay fixed as
      // PanelGraph grows or shrinks.
      graph_right = PanelGraph.Width - GroupAfter.Right;
      graph_bottom = PanelGraph.Height - GroupAfter.Bottom;
      //----------------------
      // Public Combo Boxes
      //----------------------
      DropFillStatus(DropTaxStatus);
      DropFillBumpYear(DropTaxBumpYear);
      //----------------------
      // Input Data
      //----------------------
      lock_error = 0;
    }

    //-----------------------------------------------------------------------------------
    //                              Property Mapping
    //-----------------------------------------------------------------------------------
    private bool IsBetaUpgrade {
      get {
        // Case-insensitive, so "upgrade" and "UPGRADE" also match.
        return (String.Compare(BetaRelease.GetString("BetaType"), "Upgrade", true) == 0);
      }
    }

    private int ViewGraph {
      get {
        // Stays -1 when no radio button is checked; if several were checked the later test wins,
        // so tax outranks balance and balance outranks income.
        int result = -1;
        if (RadioGraphIncome.Checked)
          result = 0;
        if (RadioGraphBalance.Checked)
          result = 1;
        if (RadioGraphTax.Checked)
          result = 2;
        return result;
      }
      set {
        // Any value other than -1, 1 or 2, including 0, falls to the default and selects the
        // income graph; -1 clears all three radio buttons.
        switch (value) {
        case -1:
          RadioGraphIncome.Checked = false;
          RadioGraphBalance.Checked = false;
          RadioGraphTax.Checked = false;
          break;
        default:
          RadioGraphIncome.Checked = true;
          break;
        case 1:
          RadioGraphBalance.Checked = true;
          break;
        case 2:
          RadioGraphTax.Checked = true;
          break;
        }
        // Runs after every assignment, so the displayed graphs follow the new selection even when
        // the value is unchanged.
        ResolveViewGraph();
      }
    }

    private Library.Graph ViewBefore {
      get {
        // Returns null when ViewGraph is -1, so callers must handle the case where no graph view
        // is selected.
        Library.Graph result = null;
        switch (ViewGraph) {
        case 0:
          result = GraphIncomeBefore;
          break;
        case 1:
          result = GraphBalanceBefore;
          break;
        case 2:
          result = GraphTaxBefore;
          break;
        }
        return result;
      }
    }

    private Library.Graph ViewAfter {
      get {
        // Mirrors ViewBefore for the after-conversion side and returns null under the same
        // condition.
        Library.Graph result = null;
        switch (ViewGraph) {
        case 0:
          result = GraphIncomeAfter;
          break;
        case 1:
          result = GraphBalanceAfter;
          break;
        case 2:
          result = GraphTaxAfter;
          break;
        }
        return result;
      }
    }

    /// <summary>
    /// Clean up any resources being used
    /// </summary>
    protected override void Dispose(bool disposing) {
      // Managed components are released only on an explicit Dispose, not when called from a
      // finalizer.
      if (disposing) {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
