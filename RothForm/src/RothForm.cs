/*
 * Holds the state of a Windows Forms window built on Library.BaseForm. It declares a MainMenu
 * tree, a TabControl of input and output pages, and the text boxes, drop-down lists, check boxes,
 * radio buttons, panels and labels placed on them, followed by a block of non-visual state. The
 * inputs form repeated groups: agent, client and spouse details, ten income sources with ten
 * matching StreamIncome fields, and six asset sections with six matching StreamOutlay fields.
 * Outputs are paired before and after labels and seven Library.Graph fields. No field has an
 * initializer, so each starts at its type's default of null, 0 or false until code assigns it.
 */
using System.Collections; // ArrayList
using System.Drawing; // Image
using System.IO; // Stream
using System.Windows.Forms;
using System.Xml; // XmlTextWriter
using Library;

namespace RothForm
{
public partial class RothForm : Library.BaseForm
{
/// <summary>
/// MainMenu and MenuItem are the older Windows Forms menu classes. Each MenuItem below has to be
/// added to this menu or to one of its items before it shows on screen.
/// </summary>
private System.Windows.Forms.MainMenu MenuMain;
/// <summary>
/// A MenuItem reports a choice only through its Click event. A command item such as MainFileSave or
/// MainHelpAbout does nothing when picked until a handler is attached to that event.
/// </summary>
private System.Windows.Forms.MenuItem MainFile;
private System.Windows.Forms.MenuItem MainView;
private System.Windows.Forms.MenuItem MainHelp;
/// <summary>
/// TabMain shows one selected page at a time. A TabPage field appears as a tab only after it is
/// added to TabMain.TabPages, and tabs run in the order they were added, not the order they are
/// declared here.
/// </summary>
private System.Windows.Forms.TabControl TabMain;
/// <summary>
/// A Panel passes its Visible and Enabled state down to the controls placed inside it. Anything put
/// in PanelPush hides and disables together with it.
/// </summary>
private System.Windows.Forms.Panel PanelPush;
/// <summary>
/// A Button answers the Enter or Esc key on the form only if it is assigned to the form's
/// AcceptButton or CancelButton property. Otherwise PushOK and PushCancel react only to clicks and
/// to keys pressed while they have focus.
/// </summary>
private System.Windows.Forms.Button PushOK;
private System.Windows.Forms.Button PushCancel;
private System.Windows.Forms.MenuItem MainFileNew;
/// <summary>
/// The numbered Line items are ordinary MenuItem objects. Windows Forms draws a MenuItem as a
/// separator bar only when its Text is a single hyphen, so that text, not the field name, decides
/// how they look.
/// </summary>
private System.Windows.Forms.MenuItem MainFileLine0;
private System.Windows.Forms.MenuItem MainFileOpen;
private System.Windows.Forms.MenuItem MainFileLine1;
private System.Windows.Forms.MenuItem MainFileSave;
private System.Windows.Forms.MenuItem MainFileSaveDefault;
private System.Windows.Forms.MenuItem MainFileLine2;
private System.Windows.Forms.MenuItem MainFileBackup;
private System.Windows.Forms.MenuItem MainFileRestore;
private System.Windows.Forms.MenuItem MainFileLine3;
private System.Windows.Forms.MenuItem MainFileUpdate;
private System.Windows.Forms.MenuItem MainFileLine4;
private System.Windows.Forms.MenuItem MainFileExit;
private System.Windows.Forms.MenuItem MainViewSize;
/// <summary>
/// MenuItem does not tie the five size items, Smallest through Largest, together. Setting Checked
/// or RadioCheck on one leaves the other four unchanged, so keeping a single item ticked is up to
/// the code that handles them.
/// </summary>
private System.Windows.Forms.MenuItem MainViewSizeSmallest;
private System.Windows.Forms.MenuItem MainViewSizeSmall;
private System.Windows.Forms.MenuItem MainViewSizeMedium;
private System.Windows.Forms.MenuItem MainViewSizeLarge;
private System.Windows.Forms.MenuItem MainViewSizeLargest;
private System.Windows.Forms.MenuItem MainHelpContents;
private System.Windows.Forms.MenuItem MainHelpLine0;
private System.Windows.Forms.MenuItem MainHelpTutorial;
private System.Windows.Forms.MenuItem MainHelpLine1;
/// <summary>
/// The class holds ten TabPage fields: the six here, plus PageFamily, PageIncome, PageRoth and
/// PageBefore further down. A control on a page that is not selected is hidden, but it still exists
/// and keeps its value.
/// </summary>
private System.Windows.Forms.TabPage PageAgent;
private System.Windows.Forms.TabPage PageClient;
private System.Windows.Forms.TabPage PageDescription;
private System.Windows.Forms.TabPage PageGraph;
private System.Windows.Forms.TabPage PagePreview;
private System.Windows.Forms.TabPage PagePresent;
private System.Windows.Forms.Label LabelActivate;
private System.Windows.Forms.TextBox TextAgentLicense;
private System.Windows.Forms.Label LabelAgentLicense;
private System.Windows.Forms.TextBox TextAgentEMail;
private System.Windows.Forms.Label LabelAgentEMail;
private System.Windows.Forms.TextBox TextAgentPhone;
private System.Windows.Forms.Label LabelAgentPhone;
private System.Windows.Forms.Label LabelAgentState;
private System.Windows.Forms.TextBox TextAgentZip;
private System.Windows.Forms.Label LabelAgentZip;
/// <summary>
/// DropAgentState, DropClientState and DropBrokerState start with no items. Until a list is loaded
/// and an entry is picked, SelectedIndex is -1 and SelectedItem is null, so any read of the chosen
/// state has to allow for that.
/// </summary>
private System.Windows.Forms.ComboBox DropAgentState;
private System.Windows.Forms.TextBox TextAgentCity;
private System.Windows.Forms.Label LabelAgentCity;
private System.Windows.Forms.TextBox TextAgentAddress;
private System.Windows.Forms.Label LabelAgentAddress;
private System.Windows.Forms.TextBox TextAgentAgency;
private System.Windows.Forms.Label LabelAgentAgency;
/// <summary>
/// Agent, client and spouse names are each split into First, Middle and Last text boxes, with a
/// caption label for each part and one heading label. A full name has to be joined from three
/// separate Text values, and any of them may be empty.
/// </summary>
private System.Windows.Forms.TextBox TextAgentNameLast;
private System.Windows.Forms.TextBox TextAgentNameMiddle;
private System.Windows.Forms.TextBox TextAgentNameFirst;
private System.Windows.Forms.Label LabelAgentName;
private System.Windows.Forms.Label LabelAgentNameLast;
private System.Windows.Forms.Label LabelAgentNameMiddle;
private System.Windows.Forms.Label LabelAgentNameFirst;
private System.Windows.Forms.TextBox TextClientEMail;
private System.Windows.Forms.Label LabelClientEMail;
private System.Windows.Forms.TextBox TextClientPhone;
private System.Windows.Forms.Label LabelClientPhone;
private System.Windows.Forms.Button PushNotes;
/// <summary>
/// Windows Forms makes RadioButtons that share a parent control exclusive on its own. The client
/// sex pair needs a container apart from the spouse, graph and present pairs, or checking one
/// button would clear buttons in the other groups.
/// </summary>
private System.Windows.Forms.RadioButton RadioClientSexFemale;
private System.Windows.Forms.RadioButton RadioClientSexMale;
private System.Windows.Forms.Label LabelClientSex;
/// <summary>
/// TextClientAge, like TextSpouseAge, holds text rather than a number. An age read from it has to
/// be parsed, and empty or non-numeric text has to be handled before the value is used.
/// </summary>
private System.Windows.Forms.TextBox TextClientAge;
private System.Windows.Forms.Label LabelClientAge;
/// <summary>
/// CheckBox.Checked starts false, so CheckClientDOB and CheckSpouseDOB begin unticked when the form
/// is created.
/// </summary>
private System.Windows.Forms.CheckBox CheckClientDOB;
private CtrlDate DateClientDOB;
private System.Windows.Forms.Label LabelClientDOB;
private System.Windows.Forms.TextBox TextClientZip;
private System.Windows.Forms.Label LabelClientZip;
private System.Windows.Forms.ComboBox DropClientState;
private System.Windows.Forms.Label LabelClientState;
private System.Windows.Forms.TextBox TextClientCity;
private System.Windows.Forms.Label LabelClientCity;
private System.Windows.Forms.TextBox TextClientAddress;
private System.Windows.Forms.Label LabelClientAddress;
private System.Windows.Forms.TextBox TextClientNameLast;
private System.Windows.Forms.TextBox TextClientNameMiddle;
private System.Windows.Forms.TextBox TextClientNameFirst;
private System.Windows.Forms.Label LabelClientName;
private System.Windows.Forms.Label LabelClientNameLast;
private System.Windows.Forms.Label LabelClientNameMiddle;
private System.Windows.Forms.Label LabelClientNameFirst;
private System.Windows.Forms.GroupBox GroupPersonal;
private System.Windows.Forms.Label LabelBaseStateValue;
private System.Windows.Forms.Label LabelBaseState;
private System.Windows.Forms.Label LabelBaseSexValue;
private System.Windows.Forms.Label LabelBaseSex;
private System.Windows.Forms.Label LabelBaseAgeValue;
private System.Windows.Forms.Label LabelBaseAge;
private System.Windows.Forms.Label LabelBaseNameValue;
private System.Windows.Forms.Label LabelBaseName;
/// <summary>
/// TextDescription stays single-line unless Multiline is set. Its default MaxLength of 32767 limits
/// only what the user types, so code can still assign longer Text.
/// </summary>
private System.Windows.Forms.TextBox TextDescription;
private System.Windows.Forms.Label LabelDescription;
private System.Windows.Forms.Label LabelGraphText;
private System.Windows.Forms.GroupBox GroupGraph;
private System.Windows.Forms.RadioButton RadioGraph1;
private System.Windows.Forms.RadioButton RadioGraph0;
private System.Windows.Forms.Label LabelGraphNote;
/// <summary>
/// A PictureBox only shows the Image assigned to it. Assigning a new Image to PictureGraph,
/// PictureBefore or PictureAfter does not dispose the old one, so code that redraws them has to
/// dispose the replaced image, or its resources stay held until garbage collection.
/// </summary>
private System.Windows.Forms.PictureBox PictureGraph;
private Library.CtrlPreview PreviewPrint;
/// <summary>
/// These print controls are internal rather than private, so other code in the same assembly can
/// reach them directly. Changing any of them back to private will break that code at compile time.
/// </summary>
internal System.Windows.Forms.Button PushPDF;
internal System.Windows.Forms.Button PushPrint;
internal System.Windows.Forms.Label LabelPrinter;
internal System.Windows.Forms.ComboBox DropPrinter;
internal System.Windows.Forms.GroupBox GroupPrint;
/// <summary>
/// These five print fields, PushPDF, PushPrint, LabelPrinter, DropPrinter and GroupPrint, are the
/// only internal members of the class. CheckPrintCover and the other print check boxes stay
/// private.
/// </summary>
private System.Windows.Forms.CheckBox CheckPrintCover;
private System.Windows.Forms.RadioButton RadioPresent0;
private System.Windows.Forms.Button PushPresentStart;
/// <summary>
/// RName, SName, IName and PName are separate string fields, and nothing in their declarations
/// links them. Each is null, not empty, until assigned.
/// </summary>
private string RName;
private System.Windows.Forms.MenuItem MainProducts;
private System.Windows.Forms.MenuItem MainProductsPool;

private Library.Sizer TheSizer;

private System.Windows.Forms.TabPage PageFamily;
private System.Windows.Forms.Panel PanelHasSpouse;
private System.Windows.Forms.RadioButton RadioSpouseSexFemale;
private System.Windows.Forms.RadioButton RadioSpouseSexMale;
private System.Windows.Forms.Label LabelSpouseSex;
private System.Windows.Forms.TextBox TextSpouseAge;
private System.Windows.Forms.Label LabelSpouseAge;
private System.Windows.Forms.CheckBox CheckSpouseDOB;
private CtrlDate DateSpouseDOB;
private System.Windows.Forms.Label LabelSpouseDOB;
private System.Windows.Forms.TextBox TextSpouseNameLast;
private System.Windows.Forms.TextBox TextSpouseNameMiddle;
private System.Windows.Forms.TextBox TextSpouseNameFirst;
private System.Windows.Forms.Label LabelSpouseName;
private System.Windows.Forms.Label LabelSpouseNameLast;
private System.Windows.Forms.Label LabelSpouseNameMiddle;
private System.Windows.Forms.Label LabelSpouseNameFirst;
/// <summary>
/// Enabled or Visible set on PanelHasSpouse carries to every control placed inside it. The spouse
/// fields held there can therefore be switched together by a single assignment.
/// </summary>
private System.Windows.Forms.CheckBox CheckHasSpouse;
private System.Windows.Forms.Button PushClientEstimate;
private System.Windows.Forms.TextBox TextClientDeath;
private System.Windows.Forms.Label LabelClientDeath;
private System.Windows.Forms.Button PushSpouseEstimate;
private System.Windows.Forms.TextBox TextSpouseDeath;
private System.Windows.Forms.Label LabelSpouseDeath;
private System.Windows.Forms.GroupBox GroupDepend;
private Library.CtrlLedger GridDepend;
private System.Windows.Forms.Button PushDelete;
private System.Windows.Forms.Button PushEdit;
private System.Windows.Forms.Button PushAdd;
private System.Windows.Forms.CheckBox CheckTaxAdvisor;
private System.Windows.Forms.GroupBox GroupBroker;
private System.Windows.Forms.TextBox TextBrokerPhone;
private System.Windows.Forms.Label LabelBrokerPhone;
private System.Windows.Forms.Label LabelBrokerZip;
private System.Windows.Forms.Label LabelBrokerState;
private System.Windows.Forms.TextBox TextBrokerZip;
private System.Windows.Forms.ComboBox DropBrokerState;
private System.Windows.Forms.TextBox TextBrokerCity;
private System.Windows.Forms.Label LabelBrokerCity;
private System.Windows.Forms.TextBox TextBrokerAddress;
private System.Windows.Forms.Label LabelBrokerAddress;
private System.Windows.Forms.TextBox TextBrokerName;
private System.Windows.Forms.Label LabelBrokerName;
private System.Windows.Forms.TabPage PageIncome;
private System.Windows.Forms.GroupBox GroupTax;
/// <summary>
/// Each income source is declared as the same four controls: a CheckBox, a Panel, a Label and a
/// Button. There are ten sources, five for the client (Security, Benefit, Salary, Annuity, Other)
/// and five for the spouse with the same names.
/// </summary>
private System.Windows.Forms.CheckBox CheckClientSecurity;
private System.Windows.Forms.Panel PanelClientSecurity;
private System.Windows.Forms.Label LabelClientSecurity;
private System.Windows.Forms.Button PushClientSecurity;
private System.Windows.Forms.Panel PanelClientBenefit;
private System.Windows.Forms.Button PushClientBenefit;
private System.Windows.Forms.Label LabelClientBenefit;
private System.Windows.Forms.CheckBox CheckClientBenefit;
private System.Windows.Forms.Panel PanelClientSalary;
private System.Windows.Forms.Button PushClientSalary;
private System.Windows.Forms.Label LabelClientSalary;
private System.Windows.Forms.CheckBox CheckClientSalary;

private System.Windows.Forms.Panel PanelSpouseSalary;
private System.Windows.Forms.Button PushSpouseSalary;
private System.Windows.Forms.Label LabelSpouseSalary;
private System.Windows.Forms.CheckBox CheckSpouseSalary;
private System.Windows.Forms.Panel PanelSpouseBenefit;
private System.Windows.Forms.Button PushSpouseBenefit;
private System.Windows.Forms.Label LabelSpouseBenefit;
private System.Windows.Forms.CheckBox CheckSpouseBenefit;
private System.Windows.Forms.Panel PanelSpouseSecurity;
private System.Windows.Forms.Button PushSpouseSecurity;
private System.Windows.Forms.Label LabelSpouseSecurity;
private System.Windows.Forms.CheckBox CheckSpouseSecurity;
private System.Windows.Forms.Label LabelTaxStatus;
/// <summary>
/// With the default DropDown style, a ComboBox such as DropTaxStatus lets the user type text that
/// is not in its Items. Text can then hold a value the list never offered, while SelectedIndex
/// stays -1.
/// </summary>
private System.Windows.Forms.ComboBox DropTaxStatus;
private System.Windows.Forms.GroupBox GroupSpouseIncome;
private System.Windows.Forms.GroupBox GroupClientIncome;
private System.Windows.Forms.Panel PanelSpouseAnnuity;
private System.Windows.Forms.Button PushSpouseAnnuity;
private System.Windows.Forms.Label LabelSpouseAnnuity;
private System.Windows.Forms.CheckBox CheckSpouseAnnuity;
private System.Windows.Forms.Panel PanelClientAnnuity;
private System.Windows.Forms.Button PushClientAnnuity;
private System.Windows.Forms.Label LabelClientAnnuity;
private System.Windows.Forms.CheckBox CheckClientAnnuity;
private System.Windows.Forms.TabPage PageRoth;
private System.Windows.Forms.Panel PanelClientOther;
private System.Windows.Forms.Button PushClientOther;
private System.Windows.Forms.Label LabelClientOther;
private System.Windows.Forms.CheckBox CheckClientOther;
private System.Windows.Forms.Panel PanelSpouseOther;
private System.Windows.Forms.Button PushSpouseOther;
private System.Windows.Forms.Label LabelSpouseOther;
private System.Windows.Forms.CheckBox CheckSpouseOther;
/// <summary>
/// The six asset sections (Stock, Roth, Plan, Annuity, Deposit and Saving) each have a CheckBox, a
/// Label, In and Out buttons and value text boxes. The first four have Cost, Rate and Value boxes,
/// while Deposit and Saving have only Rate and Value.
/// </summary>
private System.Windows.Forms.Panel PanelStock;
private System.Windows.Forms.TextBox TextStockCost;
private System.Windows.Forms.TextBox TextStockRate;
private System.Windows.Forms.TextBox TextStockValue;
private System.Windows.Forms.Button PushStockOut;
private System.Windows.Forms.Button PushStockIn;
private System.Windows.Forms.Label LabelStock;
private System.Windows.Forms.CheckBox CheckStock;
private System.Windows.Forms.Panel PanelRoth;
private System.Windows.Forms.TextBox TextRothCost;
private System.Windows.Forms.TextBox TextRothRate;
private System.Windows.Forms.TextBox TextRothValue;
private System.Windows.Forms.Button PushRothOut;
private System.Windows.Forms.Button PushRothIn;
private System.Windows.Forms.Label LabelRoth;
private System.Windows.Forms.CheckBox CheckRoth;
private System.Windows.Forms.Panel PanelPlan;
private System.Windows.Forms.TextBox TextPlanCost;
private System.Windows.Forms.TextBox TextPlanRate;
private System.Windows.Forms.TextBox TextPlanValue;
private System.Windows.Forms.Button PushPlanOut;
private System.Windows.Forms.Button PushPlanIn;
private System.Windows.Forms.Label LabelPlan;
private System.Windows.Forms.CheckBox CheckPlan;
private System.Windows.Forms.Panel PanelAnnuity;
private System.Windows.Forms.TextBox TextAnnuityCost;
private System.Windows.Forms.TextBox TextAnnuityRate;
private System.Windows.Forms.TextBox TextAnnuityValue;
private System.Windows.Forms.Button PushAnnuityOut;
private System.Windows.Forms.Button PushAnnuityIn;
private System.Windows.Forms.Label LabelAnnuity;
private System.Windows.Forms.CheckBox CheckAnnuity;
private System.Windows.Forms.Panel PanelDeposit;
private System.Windows.Forms.TextBox TextDepositRate;
private System.Windows.Forms.TextBox TextDepositValue;
private System.Windows.Forms.Button PushDepositOut;
private System.Windows.Forms.Button PushDepositIn;
private System.Windows.Forms.Label LabelDeposit;
private System.Windows.Forms.CheckBox CheckDeposit;
private System.Windows.Forms.Panel PanelSaving;
private System.Windows.Forms.TextBox TextSavingRate;
private System.Windows.Forms.TextBox TextSavingValue;
private System.Windows.Forms.Button PushSavingOut;
private System.Windows.Forms.Button PushSavingIn;
private System.Windows.Forms.Label LabelSaving;
private System.Windows.Forms.CheckBox CheckSaving;
private System.Windows.Forms.GroupBox GroupHome;
private System.Windows.Forms.TextBox TextHomeValue;
private System.Windows.Forms.Label LabelHomeValue;
private System.Windows.Forms.TextBox TextMortBalance;
private System.Windows.Forms.Label LabelMortBalance;
private System.Windows.Forms.Button PushRothDelete;
private System.Windows.Forms.Button PushRothEdit;
private System.Windows.Forms.Button PushRothAdd;
private Library.CtrlLedger GridConvert;
private System.Windows.Forms.TabPage PageBefore;
private System.Windows.Forms.GroupBox GroupAsset;
private System.Windows.Forms.GroupBox GroupMortgage;
private System.Windows.Forms.GroupBox GroupConvert;
private System.Windows.Forms.Panel PanelGraph;
private System.Windows.Forms.GroupBox GroupBefore;
private System.Windows.Forms.PictureBox PictureBefore;
private System.Windows.Forms.GroupBox GroupAfter;
private System.Windows.Forms.PictureBox PictureAfter;
private System.Windows.Forms.CheckBox CheckTaxDeduct;
private System.Windows.Forms.Panel PanelTaxDeduct;
private System.Windows.Forms.Label LabelTaxDeductNote;
private System.Windows.Forms.TextBox TextTaxDeduct;
private System.Windows.Forms.Label LabelTaxDeduct;

/// <summary>
/// LabelBeforeNote and LabelAfterNote are plain captions. Like every Label, they take no input, and
/// their Text changes only when code assigns it.
/// </summary>
private System.Windows.Forms.Label LabelBeforeNote;
private System.Windows.Forms.Label LabelAfterNote;
private System.Windows.Forms.Panel PanelHome;
private System.Windows.Forms.TextBox TextHomeCost;
private System.Windows.Forms.Label LabelHomeCost;
private System.Windows.Forms.Panel PanelMortgage;
private System.Windows.Forms.Label LabelMortCount;
private System.Windows.Forms.TextBox TextMortCount;
private System.Windows.Forms.TextBox TextMortPayment;
private System.Windows.Forms.Label LabelMortPayment;
private System.Windows.Forms.GroupBox GroupCredit;
private System.Windows.Forms.Panel PanelCredit;
private System.Windows.Forms.Label LabelCreditCount;
private System.Windows.Forms.TextBox TextCreditCount;
private System.Windows.Forms.TextBox TextCreditPayment;
private System.Windows.Forms.Label LabelCreditPayment;
private System.Windows.Forms.TextBox TextCreditBalance;
private System.Windows.Forms.Label LabelCreditBalance;

/// <summary>
/// DataPerson, DataIn and DataOut have the same type and names as the first three parameters of
/// SSCalc.DoCalc. That method reads inputs from DataIn by string key, clears DataOut with Reset and
/// then writes its results into it by key.
/// </summary>
private Library.Packet DataDescribe;
private Library.Packet DataPerson;
private Library.Packet DataIn;
private Library.Packet DataOut;
private Library.Packet DataOptPrint;
private Library.Packet DataOptGraph;
private System.Windows.Forms.Panel PanelGraphView;
private System.Windows.Forms.RadioButton RadioGraphTax;
private System.Windows.Forms.RadioButton RadioGraphIncome;
private System.Windows.Forms.RadioButton RadioPresent1;
private System.Windows.Forms.MenuItem MainHelpAbout;
private System.Windows.Forms.CheckBox CheckPrintDisclosure;
private System.Windows.Forms.CheckBox CheckPrintLedger;
private System.Windows.Forms.CheckBox CheckPrintReport;
private System.Windows.Forms.Panel PanelGraphTax;
/// <summary>
/// A TrackBar keeps Value between Minimum and Maximum, which default to 0 and 10. Assigning
/// TrackGraphTax a value outside that range throws ArgumentOutOfRangeException instead of clamping
/// it.
/// </summary>
private System.Windows.Forms.TrackBar TrackGraphTax;
/// <summary>
/// The before and after figures come in six matching pairs: Gross, Due, Net, Balance, Payment and
/// Invest. Each has a LabelBefore or LabelAfter caption and a TextBefore or TextAfter value label,
/// so adding a figure on one side needs its partner on the other.
/// </summary>
private System.Windows.Forms.Label LabelAfterNet;
private System.Windows.Forms.Label LabelAfterDue;
private System.Windows.Forms.Label LabelAfterBalance;
private System.Windows.Forms.Label LabelAfterGross;
/// <summary>
/// The Text prefix here names Labels, not TextBoxes. These before and after figures are output only
/// and cannot be typed into, unlike the Text fields on the input pages.
/// </summary>
private System.Windows.Forms.Label TextAfterGross;
private System.Windows.Forms.Label TextAfterDue;
private System.Windows.Forms.Label TextAfterNet;
private System.Windows.Forms.Label TextAfterBalance;
private System.Windows.Forms.Label TextBeforeBalance;
private System.Windows.Forms.Label TextBeforeNet;
private System.Windows.Forms.Label TextBeforeDue;
private System.Windows.Forms.Label TextBeforeGross;
private System.Windows.Forms.Label LabelBeforeGross;
private System.Windows.Forms.Label LabelBeforeBalance;
private System.Windows.Forms.Label LabelBeforeNet;
private System.Windows.Forms.Label LabelBeforeDue;
/// <summary>
/// Seven Library.Graph fields are declared. TheGraph stands alone, and the other six form before
/// and after pairs for Income, Balance and Tax, the same three names carried by RadioGraphIncome,
/// RadioGraphBalance and RadioGraphTax.
/// </summary>
private Library.Graph TheGraph;
private Library.Graph GraphIncomeBefore;
private Library.Graph GraphIncomeAfter;
private Library.Graph GraphBalanceBefore;
private Library.Graph GraphBalanceAfter;

private Library.Canvas TheCanvas;
private Library.Graph GraphTaxBefore;
private Library.Graph GraphTaxAfter;

private System.Windows.Forms.Label TextTotalBenefit;
private System.Windows.Forms.Label TextTotalCost;
private System.Windows.Forms.Label LabelTotalCost;
private System.Windows.Forms.Label LabelTotalBenefit;
private System.Windows.Forms.Label TextBeforePayment;
private System.Windows.Forms.Label LabelBeforePayment;

private System.Windows.Forms.Label TextAfterPayment;
private System.Windows.Forms.Label LabelAfterPayment;

/// <summary>
/// TextHomeRate, TextMortRate and TextCreditRate hold text like the other inputs. max_rate_asset
/// and max_rate_loan further down are decimal, so a rate compared with them has to be parsed to
/// decimal first.
/// </summary>
private System.Windows.Forms.TextBox TextHomeRate;
private System.Windows.Forms.Label LabelHomeRate;
private System.Windows.Forms.TextBox TextMortRate;
private System.Windows.Forms.Label LabelMortRate;
private System.Windows.Forms.TextBox TextCreditRate;
private System.Windows.Forms.Label LabelCreditRate;

private System.Windows.Forms.GroupBox GroupFuture;
private System.Windows.Forms.Label LabelTaxInflation;
private System.Windows.Forms.TextBox TextTaxInflation;
private System.Windows.Forms.Label LabelTaxBump;
private System.Windows.Forms.TextBox TextTaxBumpRate;
private System.Windows.Forms.ComboBox DropTaxBumpYear;
/// <summary>
/// Unlike RadioButtons, CheckBoxes that share a container are independent. CheckTaxProposedLimit
/// and CheckTaxProposedSurcharge can both be ticked, or both left clear, at the same time.
/// </summary>
private System.Windows.Forms.CheckBox CheckTaxProposedLimit;
private System.Windows.Forms.CheckBox CheckTaxProposedSurcharge;
private System.Windows.Forms.RadioButton RadioGraphBalance;
private System.Windows.Forms.Label TextBeforeInvest;
private System.Windows.Forms.Label LabelBeforeInvest;
private System.Windows.Forms.Label TextAfterInvest;
private System.Windows.Forms.Label LabelAfterInvest;
private System.Windows.Forms.CheckBox CheckPlanReinvest;
private System.Windows.Forms.Label LabelMortNote;
private System.Windows.Forms.Label LabelCreditNote;
private System.Windows.Forms.CheckBox CheckPrintDetail;
private System.Windows.Forms.Button PushPlanFind;

/// <summary>
/// FindIn and FindOut are a second Packet pair, separate from DataIn and DataOut. Filling one pair
/// leaves the other's contents untouched.
/// </summary>
private Library.Packet FindIn;
private Library.Packet FindOut;

private System.Windows.Forms.CheckBox CheckMatch;
private MyAge TheAge;
private MyState TheState;
private MyStore TheStore;
/// <summary>
/// AgeStart and AgeStop both default to 0 until they are assigned, so a range built from them
/// before then is empty.
/// </summary>
private int AgeStart;
private int AgeStop;

/// <summary>
/// Two sets of heading labels, suffixed 0 and 1, each name Cost, Rate and Value. These are the same
/// three columns as the text boxes in the Stock, Roth, Plan and Annuity sections.
/// </summary>
private System.Windows.Forms.Label LabelHeadCost0;
private System.Windows.Forms.Label LabelHeadRate0;
private System.Windows.Forms.Label LabelHeadValue0;
private System.Windows.Forms.Label LabelHeadCost1;
private System.Windows.Forms.Label LabelHeadRate1;
private System.Windows.Forms.Label LabelHeadValue1;

private Library.ProxyMode p_mode;
private Library.ProxySetup p_setup;
private Library.StateList s_list;
private string NameCompany;
private string NameProduct;
private string DefaultState;
private string SPath;
private string SName;
/// <summary>
/// ServiceURL, ServiceGate and ServiceKey are strings and ServiceTimeout is an int. The declaration
/// fixes no unit for the timeout, so its meaning comes from where it is assigned and read.
/// </summary>
private string ServiceURL;
private int ServiceTimeout;
private string ServiceGate;
private string ServiceKey;
/// <summary>
/// UpdateBuild, UpdateDelay and UpdateNext are strings, while UpdateLast and UpdateLapse are long.
/// Any arithmetic that mixes UpdateDelay with the long fields needs UpdateDelay parsed first.
/// </summary>
private string UpdateBuild;
private string UpdateDelay;
/// <summary>
/// UpdateLast and UpdateLapse are long, unlike the int fields. This gives them a 64-bit range for
/// values that would overflow an int.
/// </summary>
private long UpdateLast;
private long UpdateLapse;
private string UpdateNext;
private Library.BaseFormMode Mode;
private string IPath;
private string IName;
private Library.InitFile Init;

private string DisabledHead;
private string DisabledBody;
/// <summary>
/// ArrayList stores plain object references, so every element must be cast back when it is read. An
/// element of the wrong type only fails at run time, with an InvalidCastException on the cast.
/// </summary>
private System.Collections.ArrayList CompanyLink;
/// <summary>
/// font_size starts at 0, which is not a usable size. The Font constructor throws ArgumentException
/// for a size of zero or less, so font_size has to be assigned before any Font is built from it.
/// </summary>
private int font_size;
private Library.CredRecord CRecord;
private string CHelp;
private Library.ProdProfile Profile;
private Library.Packet BetaRelease;
private string PName;
private PoolList pool_list;
/// <summary>
/// AutoExpire starts false, so an unassigned form behaves as if the option were off.
/// </summary>
private bool AutoExpire;
private string OnlineHelp;
private string OnlineTutor;
/// <summary>
/// Every Valid flag is a bool field, so it starts out false, and each stage counts as not ready
/// until code sets its flag to true.
/// </summary>
private bool ValidValue;
private bool ValidRothMake;
private bool ValidRothShow;
private bool ValidGraphMake;
private bool ValidGraphShow;
private bool ValidOutput;
private bool ValidPreview;
/// <summary>
/// QuoteDirty also starts false, so a newly constructed form reports no unsaved change until
/// something sets it.
/// </summary>
private bool QuoteDirty;
/// <summary>
/// client_notes starts as null, not an empty string, so code that reads it before notes are entered
/// has to allow for null.
/// </summary>
private string client_notes;
/// <summary>
/// client_quiz and spouse_quiz are Packet references that stay null until assigned. Reading a key
/// from either before then throws a NullReferenceException.
/// </summary>
private Library.Packet client_quiz;
private Library.Packet spouse_quiz;
/// <summary>
/// The list and its max are separate fields, and nothing in the declarations ties them together.
/// Code that adds a dependent has to compare the count against list_depend_max itself.
/// </summary>
private System.Collections.ArrayList list_depend;
private int list_depend_max;
/// <summary>
/// The ten StreamIncome fields match the ten income control groups one for one by name, client
/// first and spouse second. Each stays null until an instance is assigned.
/// </summary>
private RothForm.StreamIncome client_security;
private RothForm.StreamIncome client_benefit;
private RothForm.StreamIncome client_salary;
private RothForm.StreamIncome client_annuity;
private RothForm.StreamIncome client_other;
private RothForm.StreamIncome spouse_security;
private RothForm.StreamIncome spouse_benefit;
private RothForm.StreamIncome spouse_salary;
private RothForm.StreamIncome spouse_annuity;
private RothForm.StreamIncome spouse_other;
/// <summary>
/// The six StreamOutlay fields match the six asset sections by name: saving, deposit, annuity,
/// plan, roth and stock.
/// </summary>
private RothForm.StreamOutlay outlay_saving;
private RothForm.StreamOutlay outlay_deposit;
private RothForm.StreamOutlay outlay_annuity;
private RothForm.StreamOutlay outlay_plan;
private RothForm.StreamOutlay outlay_roth;
private RothForm.StreamOutlay outlay_stock;
/// <summary>
/// The same pairing applies to the conversion list and list_convert_max. Both lists stay null until
/// they are assigned, so a read before setup throws a NullReferenceException.
/// </summary>
private System.Collections.ArrayList list_convert;
private int list_convert_max;
/// <summary>
/// Only the element type is fixed here. The array stays null until it is created, and its length is
/// whatever the creating code gives it.
/// </summary>
private decimal[] desired;
/// <summary>
/// pay_count_max starts at 0, so a count limit read before assignment allows nothing.
/// </summary>
private int pay_count_max;
/// <summary>
/// The money and rate fields use decimal, so base-ten amounts such as 0.07 are stored exactly and
/// do not pick up binary rounding error.
/// </summary>
private decimal max_rate_asset;
private decimal max_rate_loan;
/// <summary>
/// The graph edge fields default to 0, so any layout drawn before they are set collapses to a
/// single point.
/// </summary>
private int graph_top;
private int graph_left;
private int graph_middle;
private int graph_right;
private int graph_bottom;
/// <summary>
/// lock_error is an int that starts at 0 until code sets it.
/// </summary>
private int lock_error;
}
}
