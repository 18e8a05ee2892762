namespace RothForm
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Windows.Forms;
	using Library;

// class definition

	public partial class RothForm:BaseForm
	{
		/// <summary>
		/// Creates every control first; InitializeAssets, InitializeIncome, InitializeResults and
		/// InitializePrint finish the setup afterwards.
		/// </summary>
		void	InitializeComponent()
		{
			this.MenuMain = new MainMenu();
			this.MainFile = new MenuItem();
			this.MainFileNew = new MenuItem();
			this.MainFileLine0 = new MenuItem();
			this.MainFileOpen = new MenuItem();
			this.MainFileLine1 = new MenuItem();
			this.MainFileSave = new MenuItem();
			this.MainFileSaveDefault = new MenuItem();
			this.MainFileLine2 = new MenuItem();
			this.MainFileBackup = new MenuItem();
			this.MainFileRestore = new MenuItem();
			this.MainFileLine3 = new MenuItem();
			this.MainFileUpdate = new MenuItem();
			this.MainFileLine4 = new MenuItem();
			this.MainFileExit = new MenuItem();

			this.MainProducts = new MenuItem();
			this.MainProductsPool = new MenuItem();

			this.MainView = new MenuItem();
			this.MainViewSize = new MenuItem();
			this.MainViewSizeSmallest = new MenuItem();
			this.MainViewSizeSmall = new MenuItem();
			this.MainViewSizeMedium = new MenuItem();
			this.MainViewSizeLarge = new MenuItem();
			this.MainViewSizeLargest = new MenuItem();

			this.MainHelp = new MenuItem();
			this.MainHelpContents = new MenuItem();
			this.MainHelpLine0 = new MenuItem();
			this.MainHelpTutorial = new MenuItem();
			this.MainHelpLine1 = new MenuItem();
			this.MainHelpAbout = new MenuItem();
			this.TabMain = new TabControl();

			this.PageAgent = new TabPage();
			this.GroupBroker = new GroupBox();
			this.TextBrokerPhone = new TextBox();
			this.LabelBrokerPhone = new Label();
			this.LabelBrokerZip = new Label();
			this.LabelBrokerState = new Label();
			this.TextBrokerZip = new TextBox();
			this.DropBrokerState = new ComboBox();
			this.TextBrokerCity = new TextBox();
			this.LabelBrokerCity = new Label();
			this.TextBrokerAddress = new TextBox();
			this.LabelBrokerAddress = new Label();
			this.TextBrokerName = new TextBox();
			this.LabelBrokerName = new Label();
			this.CheckTaxAdvisor = new CheckBox();
			this.LabelActivate = new Label();
			this.TextAgentLicense = new TextBox();
			this.LabelAgentLicense = new Label();
			this.TextAgentEMail = new TextBox();
			this.LabelAgentEMail = new Label();
			this.TextAgentPhone = new TextBox();
			this.LabelAgentPhone = new Label();
			this.LabelAgentState = new Label();
			this.TextAgentZip = new TextBox();
			this.LabelAgentZip = new Label();
			this.DropAgentState = new ComboBox();
			this.TextAgentCity = new TextBox();
			this.LabelAgentCity = new Label();
			this.TextAgentAddress = new TextBox();
			this.LabelAgentAddress = new Label();
			this.TextAgentAgency = new TextBox();
			this.LabelAgentAgency = new Label();
			this.TextAgentNameLast = new TextBox();
			this.TextAgentNameMiddle = new TextBox();
			this.TextAgentNameFirst = new TextBox();
			this.LabelAgentName = new Label();
			this.LabelAgentNameLast = new Label();
			this.LabelAgentNameMiddle = new Label();
			this.LabelAgentNameFirst = new Label();
			this.PageBefore = new TabPage();
			this.GroupHome = new GroupBox();
			this.TextHomeRate = new TextBox();
			this.LabelHomeRate = new Label();
			this.PanelHome = new Panel();
			this.TextHomeCost = new TextBox();
			this.LabelHomeCost = new Label();
			this.GroupCredit = new GroupBox();
			this.TextCreditRate = new TextBox();
			this.LabelCreditRate = new Label();
			this.PanelCredit = new Panel();
			this.LabelCreditNote = new Label();
			this.LabelCreditCount = new Label();
			this.TextCreditCount = new TextBox();
			this.TextCreditPayment = new TextBox();
			this.LabelCreditPayment = new Label();
			this.TextCreditBalance = new TextBox();
			this.LabelCreditBalance = new Label();
			this.GroupMortgage = new GroupBox();
			this.TextMortRate = new TextBox();
			this.LabelMortRate = new Label();
			this.PanelMortgage = new Panel();
			this.LabelMortNote = new Label();
			this.LabelMortCount = new Label();
			this.TextMortCount = new TextBox();
			this.TextMortPayment = new TextBox();
			this.LabelMortPayment = new Label();
			this.TextMortBalance = new TextBox();
			this.LabelMortBalance = new Label();
			this.TextHomeValue = new TextBox();
			this.LabelHomeValue = new Label();
			this.GroupAsset = new GroupBox();
			this.LabelHeadCost1 = new Label();
			this.LabelHeadRate1 = new Label();
			this.LabelHeadValue1 = new Label();
			this.PanelStock = new Panel();
			this.TextStockCost = new TextBox();
			this.TextStockRate = new TextBox();
			this.TextStockValue = new TextBox();
			this.PushStockOut = new Button();
			this.PushStockIn = new Button();
			this.LabelStock = new Label();
			this.CheckStock = new CheckBox();
			this.PanelRoth = new Panel();
			this.TextRothCost = new TextBox();
			this.TextRothRate = new TextBox();
			this.TextRothValue = new TextBox();
			this.PushRothOut = new Button();
			this.PushRothIn = new Button();
			this.LabelRoth = new Label();
			this.CheckRoth = new CheckBox();
			this.PanelPlan = new Panel();
			this.PushPlanFind = new Button();
			this.CheckPlanReinvest = new CheckBox();
			this.TextPlanCost = new TextBox();
			this.TextPlanRate = new TextBox();
			this.TextPlanValue = new TextBox();
			this.PushPlanOut = new Button();
			this.PushPlanIn = new Button();
			this.LabelPlan = new Label();
			this.CheckPlan = new CheckBox();
			this.PanelAnnuity = new Panel();
			this.TextAnnuityCost = new TextBox();
			this.TextAnnuityRate = new TextBox();
			this.TextAnnuityValue = new TextBox();
			this.PushAnnuityOut = new Button();
			this.PushAnnuityIn = new Button();
			this.LabelAnnuity = new Label();
			this.CheckAnnuity = new CheckBox();
			this.PanelDeposit = new Panel();
			this.TextDepositRate = new TextBox();
			this.TextDepositValue = new TextBox();
			this.PushDepositOut = new Button();
			this.PushDepositIn = new Button();
			this.LabelDeposit = new Label();
			this.CheckDeposit = new CheckBox();
			this.PanelSaving = new Panel();
			this.TextSavingRate = new TextBox();
			this.TextSavingValue = new TextBox();
			this.PushSavingOut = new Button();
			this.PushSavingIn = new Button();
			this.LabelSaving = new Label();
			this.CheckSaving = new CheckBox();
			this.LabelHeadCost0 = new Label();
			this.LabelHeadRate0 = new Label();
			this.LabelHeadValue0 = new Label();
			this.PageIncome = new TabPage();
			this.GroupFuture = new GroupBox();
			this.CheckTaxProposedSurcharge = new CheckBox();
			this.CheckTaxProposedLimit = new CheckBox();
			this.DropTaxBumpYear = new ComboBox();
			this.LabelTaxBump = new Label();
			this.TextTaxBumpRate = new TextBox();
			this.LabelTaxInflation = new Label();
			this.TextTaxInflation = new TextBox();
			this.GroupTax = new GroupBox();
			this.PanelTaxDeduct = new Panel();
			this.LabelTaxDeductNote = new Label();
			this.TextTaxDeduct = new TextBox();
			this.LabelTaxDeduct = new Label();
			this.CheckTaxDeduct = new CheckBox();
			this.DropTaxStatus = new ComboBox();
			this.LabelTaxStatus = new Label();
			this.GroupSpouseIncome = new GroupBox();
			this.PanelSpouseOther = new Panel();
			this.PushSpouseOther = new Button();
			this.LabelSpouseOther = new Label();
			this.CheckSpouseOther = new CheckBox();
			this.PanelSpouseAnnuity = new Panel();
			this.PushSpouseAnnuity = new Button();
			this.LabelSpouseAnnuity = new Label();
			this.CheckSpouseAnnuity = new CheckBox();
			this.PanelSpouseSalary = new Panel();
			this.PushSpouseSalary = new Button();
			this.LabelSpouseSalary = new Label();
			this.CheckSpouseSalary = new CheckBox();
			this.PanelSpouseBenefit = new Panel();
			this.PushSpouseBenefit = new Button();
			this.LabelSpouseBenefit = new Label();
			this.CheckSpouseBenefit = new CheckBox();
			this.PanelSpouseSecurity = new Panel();
			this.PushSpouseSecurity = new Button();
			this.LabelSpouseSecurity = new Label();
			this.CheckSpouseSecurity = new CheckBox();
			this.GroupClientIncome = new GroupBox();
			this.PanelClientOther = new Panel();
			this.PushClientOther = new Button();
			this.LabelClientOther = new Label();
			this.CheckClientOther = new CheckBox();
			this.PanelClientAnnuity = new Panel();
			this.PushClientAnnuity = new Button();
			this.LabelClientAnnuity = new Label();
			this.CheckClientAnnuity = new CheckBox();
			this.PanelClientSalary = new Panel();
			this.PushClientSalary = new Button();
			this.LabelClientSalary = new Label();
			this.CheckClientSalary = new CheckBox();
			this.PanelClientBenefit = new Panel();
			this.PushClientBenefit = new Button();
			this.LabelClientBenefit = new Label();
			this.CheckClientBenefit = new CheckBox();
			this.PanelClientSecurity = new Panel();
			this.PushClientSecurity = new Button();
			this.LabelClientSecurity = new Label();
			this.CheckClientSecurity = new CheckBox();
			this.PageFamily = new TabPage();
			this.PanelHasSpouse = new Panel();
			this.PushSpouseEstimate = new Button();
			this.TextSpouseDeath = new TextBox();
			this.LabelSpouseDeath = new Label();
			this.RadioSpouseSexFemale = new RadioButton();
			this.RadioSpouseSexMale = new RadioButton();
			this.LabelSpouseSex = new Label();
			this.TextSpouseAge = new TextBox();
			this.LabelSpouseAge = new Label();
			this.CheckSpouseDOB = new CheckBox();
			this.DateSpouseDOB = new CtrlDate();
			this.LabelSpouseDOB = new Label();
			this.TextSpouseNameLast = new TextBox();
			this.TextSpouseNameMiddle = new TextBox();
			this.TextSpouseNameFirst = new TextBox();
			this.LabelSpouseName = new Label();
			this.LabelSpouseNameLast = new Label();
			this.LabelSpouseNameMiddle = new Label();
			this.LabelSpouseNameFirst = new Label();
			this.CheckHasSpouse = new CheckBox();
			this.GroupDepend = new GroupBox();
			this.GridDepend = new CtrlLedger();
			this.PushDelete = new Button();
			this.PushEdit = new Button();
			this.PushAdd = new Button();
			this.PageClient = new TabPage();
			this.PushClientEstimate = new Button();
			this.TextClientDeath = new TextBox();
			this.LabelClientDeath = new Label();
			this.TextClientEMail = new TextBox();
			this.LabelClientEMail = new Label();
			this.TextClientPhone = new TextBox();
			this.LabelClientPhone = new Label();
			this.PushNotes = new Button();
			this.RadioClientSexFemale = new RadioButton();
			this.RadioClientSexMale = new RadioButton();
			this.LabelClientSex = new Label();
			this.TextClientAge = new TextBox();
			this.LabelClientAge = new Label();
			this.CheckClientDOB = new CheckBox();
			this.DateClientDOB = new CtrlDate();
			this.LabelClientDOB = new Label();
			this.TextClientZip = new TextBox();
			this.LabelClientZip = new Label();
			this.DropClientState = new ComboBox();
			this.LabelClientState = new Label();
			this.TextClientCity = new TextBox();
			this.LabelClientCity = new Label();
			this.TextClientAddress = new TextBox();
			this.LabelClientAddress = new Label();
			this.TextClientNameLast = new TextBox();
			this.TextClientNameMiddle = new TextBox();
			this.TextClientNameFirst = new TextBox();
			this.LabelClientName = new Label();
			this.LabelClientNameLast = new Label();
			this.LabelClientNameMiddle = new Label();
			this.LabelClientNameFirst = new Label();
			this.PageDescription = new TabPage();
			this.GroupPersonal = new GroupBox();
			this.LabelBaseStateValue = new Label();
			this.LabelBaseState = new Label();
			this.LabelBaseSexValue = new Label();
			this.LabelBaseSex = new Label();
			this.LabelBaseAgeValue = new Label();
			this.LabelBaseAge = new Label();
			this.LabelBaseNameValue = new Label();
			this.LabelBaseName = new Label();
			this.TextDescription = new TextBox();
			this.LabelDescription = new Label();
			this.PageRoth = new TabPage();
			this.PanelGraphView = new Panel();
			this.RadioGraphBalance = new RadioButton();
			this.TextTotalBenefit = new Label();
			this.TextTotalCost = new Label();
			this.LabelTotalCost = new Label();
			this.LabelTotalBenefit = new Label();
			this.PanelGraphTax = new Panel();
			this.TrackGraphTax = new TrackBar();
			this.RadioGraphTax = new RadioButton();
			this.RadioGraphIncome = new RadioButton();
			this.PanelGraph = new Panel();
			this.GroupAfter = new GroupBox();
			this.TextAfterInvest = new Label();
			this.LabelAfterInvest = new Label();
			this.TextAfterPayment = new Label();
			this.LabelAfterPayment = new Label();
			this.TextAfterBalance = new Label();
			this.TextAfterNet = new Label();
			this.TextAfterDue = new Label();
			this.TextAfterGross = new Label();
			this.LabelAfterGross = new Label();
			this.LabelAfterBalance = new Label();
			this.LabelAfterNote = new Label();
			this.LabelAfterNet = new Label();
			this.LabelAfterDue = new Label();
			this.PictureAfter = new PictureBox();
			this.GroupBefore = new GroupBox();
			this.TextBeforeInvest = new Label();
			this.LabelBeforeInvest = new Label();
			this.TextBeforePayment = new Label();
			this.LabelBeforePayment = new Label();
			this.TextBeforeBalance = new Label();
			this.TextBeforeNet = new Label();
			this.TextBeforeDue = new Label();
			this.TextBeforeGross = new Label();
			this.LabelBeforeGross = new Label();
			this.LabelBeforeBalance = new Label();
			this.LabelBeforeNet = new Label();
			this.LabelBeforeDue = new Label();
			this.LabelBeforeNote = new Label();
			this.PictureBefore = new PictureBox();
			this.GroupConvert = new GroupBox();
			this.CheckMatch = new CheckBox();
			this.GridConvert = new CtrlLedger();
			this.PushRothDelete = new Button();
			this.PushRothEdit = new Button();
			this.PushRothAdd = new Button();
			this.PageGraph = new TabPage();
			this.PictureGraph = new PictureBox();
			this.LabelGraphText = new Label();
			this.GroupGraph = new GroupBox();
			this.RadioGraph1 = new RadioButton();
			this.RadioGraph0 = new RadioButton();
			this.LabelGraphNote = new Label();
			this.PagePreview = new TabPage();
			this.PreviewPrint = new CtrlPreview();
			this.PushPDF = new Button();
			this.PushPrint = new Button();
			this.LabelPrinter = new Label();
			this.DropPrinter = new ComboBox();
			this.GroupPrint = new GroupBox();
			this.CheckPrintDetail = new CheckBox();
			this.CheckPrintLedger = new CheckBox();
			this.CheckPrintReport = new CheckBox();
			this.CheckPrintDisclosure = new CheckBox();
			this.CheckPrintCover = new CheckBox();
			this.PagePresent = new TabPage();
			this.RadioPresent1 = new RadioButton();
			this.RadioPresent0 = new RadioButton();
			this.PushPresentStart = new Button();
			this.PanelPush = new Panel();
			this.PushCancel = new Button();
			this.PushOK = new Button();

			this.TabMain.SuspendLayout();
			this.PageAgent.SuspendLayout();
			this.GroupBroker.SuspendLayout();
			this.PageBefore.SuspendLayout();
			this.GroupHome.SuspendLayout();
			this.PanelHome.SuspendLayout();
			this.GroupCredit.SuspendLayout();
			this.PanelCredit.SuspendLayout();
			this.GroupMortgage.SuspendLayout();
			this.PanelMortgage.SuspendLayout();
			this.GroupAsset.SuspendLayout();
			this.PanelStock.SuspendLayout();
			this.PanelRoth.SuspendLayout();
			this.PanelPlan.SuspendLayout();
			this.PanelAnnuity.SuspendLayout();
			this.PanelDeposit.SuspendLayout();
			this.PanelSaving.SuspendLayout();
			this.PageIncome.SuspendLayout();
			this.GroupFuture.SuspendLayout();
			this.GroupTax.SuspendLayout();
			this.PanelTaxDeduct.SuspendLayout();
			this.GroupSpouseIncome.SuspendLayout();
			this.PanelSpouseOther.SuspendLayout();
			this.PanelSpouseAnnuity.SuspendLayout();
			this.PanelSpouseSalary.SuspendLayout();
			this.PanelSpouseBenefit.SuspendLayout();
			this.PanelSpouseSecurity.SuspendLayout();
			this.GroupClientIncome.SuspendLayout();
			this.PanelClientOther.SuspendLayout();
			this.PanelClientAnnuity.SuspendLayout();
			this.PanelClientSalary.SuspendLayout();
			this.PanelClientBenefit.SuspendLayout();
			this.PanelClientSecurity.SuspendLayout();
			this.PageFamily.SuspendLayout();
			this.PanelHasSpouse.SuspendLayout();
			this.GroupDepend.SuspendLayout();
			this.PageClient.SuspendLayout();
			this.PageDescription.SuspendLayout();
			this.GroupPersonal.SuspendLayout();
			this.PageRoth.SuspendLayout();
			this.PanelGraphView.SuspendLayout();
			this.PanelGraphTax.SuspendLayout();
			this.TrackGraphTax.BeginInit();
			this.PanelGraph.SuspendLayout();
			this.GroupAfter.SuspendLayout();
			this.GroupBefore.SuspendLayout();
			this.GroupConvert.SuspendLayout();
			this.PageGraph.SuspendLayout();
			this.GroupGraph.SuspendLayout();
			this.PagePreview.SuspendLayout();
			this.GroupPrint.SuspendLayout();
			this.PagePresent.SuspendLayout();
			this.PanelPush.SuspendLayout();
			this.SuspendLayout();

			this.MenuMain.MenuItems.AddRange(new MenuItem[] {
				this.MainFile,
				this.MainProducts,
				this.MainView,
				this.MainHelp});

			this.MainFile.Index = 0;
			this.MainFile.MenuItems.AddRange(new MenuItem[] {
				this.MainFileNew,
				this.MainFileLine0,
				this.MainFileOpen,
				this.MainFileLine1,
				this.MainFileSave,
				this.MainFileSaveDefault,
				this.MainFileLine2,
				this.MainFileBackup,
				this.MainFileRestore,
				this.MainFileLine3,
				this.MainFileUpdate,
				this.MainFileLine4,
				this.MainFileExit});
			this.MainFile.Text = "File";
			this.MainFileNew.Index = 0;
			this.MainFileNew.Text = "New";
			this.MainFileNew.Click += new EventHandler(this.MainFileNew_Click);
			this.MainFileLine0.Index = 1;
			this.MainFileLine0.Text = "-";
			this.MainFileOpen.Index = 2;
			this.MainFileOpen.Text = "Open";
			this.MainFileOpen.Click += new EventHandler(this.MainFileOpen_Click);
			this.MainFileLine1.Index = 3;
			this.MainFileLine1.Text = "-";
			this.MainFileSave.Index = 4;
			this.MainFileSave.Text = "Save";
			this.MainFileSave.Click += new EventHandler(this.MainFileSave_Click);
			this.MainFileSaveDefault.Index = 5;
			this.MainFileSaveDefault.Text = "Save as Default";
			this.MainFileSaveDefault.Click += new EventHandler(this.MainFileSaveDefault_Click);
			this.MainFileLine2.Index = 6;
			this.MainFileLine2.Text = "-";
			this.MainFileBackup.Index = 7;
			this.MainFileBackup.Text = "Backup";
			this.MainFileBackup.Click += new EventHandler(this.MainFileBackup_Click);
			this.MainFileRestore.Index = 8;
			this.MainFileRestore.Text = "Restore";
			this.MainFileRestore.Click += new EventHandler(this.MainFileRestore_Click);
			this.MainFileLine3.Index = 9;
			this.MainFileLine3.Text = "-";
			this.MainFileUpdate.Index = 10;
			this.MainFileUpdate.Text = "Internet Update";
			this.MainFileUpdate.Click += new EventHandler(this.MainFileUpdate_Click);
			this.MainFileLine4.Index = 11;
			this.MainFileLine4.Text = "-";
			this.MainFileExit.Index = 12;
			this.MainFileExit.Text = "Exit";
			this.MainFileExit.Click += new EventHandler(this.MainFileExit_Click);

			this.MainProducts.Index = 1;
			this.MainProducts.MenuItems.AddRange(new MenuItem[] {
				this.MainProductsPool});
			this.MainProducts.Text = "Products";
			this.MainProductsPool.Index = 0;
			this.MainProductsPool.Text = "Product Pool";
			this.MainProductsPool.Click += new EventHandler(this.MainProductsPool_Click);

			this.MainView.Index = 2;
			this.MainView.MenuItems.AddRange(new MenuItem[] {
				this.MainViewSize});
			this.MainView.Text = "View";
			this.MainViewSize.Index = 0;
			this.MainViewSize.MenuItems.AddRange(new MenuItem[] {
				this.MainViewSizeSmallest,
				this.MainViewSizeSmall,
				this.MainViewSizeMedium,
				this.MainViewSizeLarge,
				this.MainViewSizeLargest});
			this.MainViewSize.Text = "Font Size";
			this.MainViewSizeSmallest.Index = 0;
			this.MainViewSizeSmallest.Text = "Smallest";
			this.MainViewSizeSmallest.Click += new EventHandler(this.MainViewSizeSmallest_Click);
			this.MainViewSizeSmall.Index = 1;
			this.MainViewSizeSmall.Text = "Small";
			this.MainViewSizeSmall.Click += new EventHandler(this.MainViewSizeSmall_Click);
			this.MainViewSizeMedium.Index = 2;
			this.MainViewSizeMedium.Text = "Medium";
			this.MainViewSizeMedium.Click += new EventHandler(this.MainViewSizeMedium_Click);
			this.MainViewSizeLarge.Index = 3;
			this.MainViewSizeLarge.Text = "Large";
			this.MainViewSizeLarge.Click += new EventHandler(this.MainViewSizeLarge_Click);
			this.MainViewSizeLargest.Index = 4;
			this.MainViewSizeLargest.Text = "Largest";
			this.MainViewSizeLargest.Click += new EventHandler(this.MainViewSizeLargest_Click);

			this.MainHelp.Index = 3;
			this.MainHelp.MenuItems.AddRange(new MenuItem[] {
				this.MainHelpContents,
				this.MainHelpLine0,
				this.MainHelpTutorial,
				this.MainHelpLine1,
				this.MainHelpAbout});
			this.MainHelp.Text = "Help";
			this.MainHelpContents.Index = 0;
			this.MainHelpContents.Text = "Contents";
			this.MainHelpContents.Click += new EventHandler(this.MainHelpContents_Click);
			this.MainHelpLine0.Index = 1;
			this.MainHelpLine0.Text = "-";
			this.MainHelpTutorial.Index = 2;
			this.MainHelpTutorial.Text = "Tutorial";
			this.MainHelpTutorial.Click += new EventHandler(this.MainHelpTutorial_Click);
			this.MainHelpLine1.Index = 3;
			this.MainHelpLine1.Text = "-";
			this.MainHelpAbout.Index = 4;
			this.MainHelpAbout.Text = "About";
			this.MainHelpAbout.Click += new EventHandler(this.MainHelpAbout_Click);

			this.TabMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.TabMain.Controls.Add(this.PageAgent);
			this.TabMain.Controls.Add(this.PageClient);
			this.TabMain.Controls.Add(this.PageDescription);
			this.TabMain.Controls.Add(this.PageFamily);
			this.TabMain.Controls.Add(this.PageIncome);
			this.TabMain.Controls.Add(this.PageBefore);
			this.TabMain.Controls.Add(this.PageRoth);
			this.TabMain.Controls.Add(this.PageGraph);
			this.TabMain.Controls.Add(this.PagePreview);
			this.TabMain.Controls.Add(this.PagePresent);
			this.TabMain.Location = new Point(4, 4);
			this.TabMain.Name = "TabMain";
			this.TabMain.SelectedIndex = 0;
			this.TabMain.Size = new Size(724, 659);
			this.TabMain.TabIndex = 0;
			this.TabMain.SelectedIndexChanged += new EventHandler(this.TabMain_SelectedIndexChanged);

			this.PageAgent.Controls.Add(this.GroupBroker);
			this.PageAgent.Controls.Add(this.CheckTaxAdvisor);
			this.PageAgent.Controls.Add(this.LabelActivate);
			this.PageAgent.Controls.Add(this.TextAgentLicense);
			this.PageAgent.Controls.Add(this.LabelAgentLicense);
			this.PageAgent.Controls.Add(this.TextAgentEMail);
			this.PageAgent.Controls.Add(this.LabelAgentEMail);
			this.PageAgent.Controls.Add(this.TextAgentPhone);
			this.PageAgent.Controls.Add(this.LabelAgentPhone);
			this.PageAgent.Controls.Add(this.LabelAgentState);
			this.PageAgent.Controls.Add(this.TextAgentZip);
			this.PageAgent.Controls.Add(this.LabelAgentZip);
			this.PageAgent.Controls.Add(this.DropAgentState);
			this.PageAgent.Controls.Add(this.TextAgentCity);
			this.PageAgent.Controls.Add(this.LabelAgentCity);
			this.PageAgent.Controls.Add(this.TextAgentAddress);
			this.PageAgent.Controls.Add(this.LabelAgentAddress);
			this.PageAgent.Controls.Add(this.TextAgentAgency);
			this.PageAgent.Controls.Add(this.LabelAgentAgency);
			this.PageAgent.Controls.Add(this.TextAgentNameLast);
			this.PageAgent.Controls.Add(this.TextAgentNameMiddle);
			this.PageAgent.Controls.Add(this.TextAgentNameFirst);
			this.PageAgent.Controls.Add(this.LabelAgentName);
			this.PageAgent.Controls.Add(this.LabelAgentNameLast);
			this.PageAgent.Controls.Add(this.LabelAgentNameMiddle);
			this.PageAgent.Controls.Add(this.LabelAgentNameFirst);
			this.PageAgent.Location = new Point(4, 22);
			this.PageAgent.Name = "PageAgent";
			this.PageAgent.Size = new Size(716, 633);
			this.PageAgent.TabIndex = 0;
			this.PageAgent.Text = "Advisor";

			this.GroupBroker.Controls.Add(this.TextBrokerPhone);
			this.GroupBroker.Controls.Add(this.LabelBrokerPhone);
			this.GroupBroker.Controls.Add(this.LabelBrokerZip);
			this.GroupBroker.Controls.Add(this.LabelBrokerState);
			this.GroupBroker.Controls.Add(this.TextBrokerZip);
			this.GroupBroker.Controls.Add(this.DropBrokerState);
			this.GroupBroker.Controls.Add(this.TextBrokerCity);
			this.GroupBroker.Controls.Add(this.LabelBrokerCity);
			this.GroupBroker.Controls.Add(this.TextBrokerAddress);
			this.GroupBroker.Controls.Add(this.LabelBrokerAddress);
			this.GroupBroker.Controls.Add(this.TextBrokerName);
			this.GroupBroker.Controls.Add(this.LabelBrokerName);
			this.GroupBroker.Location = new Point(4, 200);
			this.GroupBroker.Name = "GroupBroker";
			this.GroupBroker.Size = new Size(400, 120);
			this.GroupBroker.TabIndex = 24;
			this.GroupBroker.TabStop = false;
			this.GroupBroker.Text = "Broker/Dealer";

			this.TextBrokerPhone.Location = new Point(60, 92);
			this.TextBrokerPhone.Name = "TextBrokerPhone";
			this.TextBrokerPhone.Size = new Size(192, 20);
			this.TextBrokerPhone.TabIndex = 11;
			this.TextBrokerPhone.Text = "";
			this.TextBrokerPhone.TextChanged += new EventHandler(this.TextBrokerPhone_TextChanged);

			this.LabelBrokerPhone.Location = new Point(4, 96);
			this.LabelBrokerPhone.Name = "LabelBrokerPhone";
			this.LabelBrokerPhone.Size = new Size(56, 16);
			this.LabelBrokerPhone.TabIndex = 10;
			this.LabelBrokerPhone.Text = "Phone";

			this.LabelBrokerZip.Location = new Point(256, 72);
			this.LabelBrokerZip.Name = "LabelBrokerZip";
			this.LabelBrokerZip.Size = new Size(56, 16);
			this.LabelBrokerZip.TabIndex = 8;
			this.LabelBrokerZip.Text = "Zip Code";

			this.LabelBrokerState.Location = new Point(172, 72);
			this.LabelBrokerState.Name = "LabelBrokerState";
			this.LabelBrokerState.Size = new Size(32, 16);
			this.LabelBrokerState.TabIndex = 6;
			this.LabelBrokerState.Text = "State";

			this.TextBrokerZip.Location = new Point(316, 68);
			this.TextBrokerZip.Name = "TextBrokerZip";
			this.TextBrokerZip.Size = new Size(76, 20);
			this.TextBrokerZip.TabIndex = 9;
			this.TextBrokerZip.Text = "";
			this.TextBrokerZip.TextChanged += new EventHandler(this.TextBrokerZip_TextChanged);

			this.DropBrokerState.DropDownStyle = ComboBoxStyle.DropDownList;
			this.DropBrokerState.Location = new Point(208, 68);
			this.DropBrokerState.Name = "DropBrokerState";
			this.DropBrokerState.Size = new Size(44, 21);
			this.DropBrokerState.TabIndex = 7;
			this.DropBrokerState.SelectedIndexChanged += new EventHandler(this.DropBrokerState_SelectedIndexChanged);

			this.TextBrokerCity.Location = new Point(60, 68);
			this.TextBrokerCity.Name = "TextBrokerCity";
			this.TextBrokerCity.Size = new Size(108, 20);
			this.TextBrokerCity.TabIndex = 5;
			this.TextBrokerCity.Text = "";
			this.TextBrokerCity.TextChanged += new EventHandler(this.TextBrokerCity_TextChanged);

			this.LabelBrokerCity.Location = new Point(4, 72);
			this.LabelBrokerCity.Name = "LabelBrokerCity";
			this.LabelBrokerCity.Size = new Size(56, 16);
			this.LabelBrokerCity.TabIndex = 4;
			this.LabelBrokerCity.Text = "City";

			this.TextBrokerAddress.Location = new Point(60, 44);
			this.TextBrokerAddress.Name = "TextBrokerAddress";
			this.TextBrokerAddress.Size = new Size(332, 20);
			this.TextBrokerAddress.TabIndex = 3;
			this.TextBrokerAddress.Text = "";
			this.TextBrokerAddress.TextChanged += new EventHandler(this.TextBrokerAddress_TextChanged);

			this.LabelBrokerAddress.Location = new Point(4, 48);
			this.LabelBrokerAddress.Name = "LabelBrokerAddress";
			this.LabelBrokerAddress.Size = new Size(56, 16);
			this.LabelBrokerAddress.TabIndex = 2;
			this.LabelBrokerAddress.Text = "Address";

			this.TextBrokerName.Location = new Point(60, 20);
			this.TextBrokerName.Name = "TextBrokerName";
			this.TextBrokerName.Size = new Size(332, 20);
			this.TextBrokerName.TabIndex = 1;
			this.TextBrokerName.Text = "";
			this.TextBrokerName.TextChanged += new EventHandler(this.TextBrokerName_TextChanged);

			this.LabelBrokerName.Location = new Point(4, 24);
			this.LabelBrokerName.Name = "LabelBrokerName";
			this.LabelBrokerName.Size = new Size(56, 16);
			this.LabelBrokerName.TabIndex = 0;
			this.LabelBrokerName.Text = "Name";

			this.CheckTaxAdvisor.Location = new Point(400, 28);
			this.CheckTaxAdvisor.Name = "CheckTaxAdvisor";
			this.CheckTaxAdvisor.Size = new Size(140, 16);
			this.CheckTaxAdvisor.TabIndex = 7;
			this.CheckTaxAdvisor.Text = "Qualified Tax Advisor";
			this.CheckTaxAdvisor.CheckedChanged += new EventHandler(this.CheckTaxAdvisor_CheckedChanged);

			this.LabelActivate.Location = new Point(8, 328);
			this.LabelActivate.Name = "LabelActivate";
			this.LabelActivate.Size = new Size(400, 100);
			this.LabelActivate.TabIndex = 25;

			this.TextAgentLicense.Location = new Point(64, 168);
			this.TextAgentLicense.Name = "TextAgentLicense";
			this.TextAgentLicense.Size = new Size(192, 20);
			this.TextAgentLicense.TabIndex = 23;
			this.TextAgentLicense.Text = "";
			this.TextAgentLicense.TextChanged += new EventHandler(this.TextAgentLicense_TextChanged);

			this.LabelAgentLicense.Location = new Point(8, 172);
			this.LabelAgentLicense.Name = "LabelAgentLicense";
			this.LabelAgentLicense.Size = new Size(52, 16);
			this.LabelAgentLicense.TabIndex = 22;
			this.LabelAgentLicense.Text = "License";

			this.TextAgentEMail.Location = new Point(64, 144);
			this.TextAgentEMail.Name = "TextAgentEMail";
			this.TextAgentEMail.Size = new Size(192, 20);
			this.TextAgentEMail.TabIndex = 21;
			this.TextAgentEMail.Text = "";
			this.TextAgentEMail.TextChanged += new EventHandler(this.TextAgentEMail_TextChanged);

			this.LabelAgentEMail.Location = new Point(8, 148);
			this.LabelAgentEMail.Name = "LabelAgentEMail";
			this.LabelAgentEMail.Size = new Size(56, 16);
			this.LabelAgentEMail.TabIndex = 20;
			this.LabelAgentEMail.Text = "EMail";

			this.TextAgentPhone.Location = new Point(64, 120);
			this.TextAgentPhone.Name = "TextAgentPhone";
			this.TextAgentPhone.Size = new Size(192, 20);
			this.TextAgentPhone.TabIndex = 19;
			this.TextAgentPhone.Text = "";
			this.TextAgentPhone.TextChanged += new EventHandler(this.TextAgentPhone_TextChanged);

			this.LabelAgentPhone.Location = new Point(8, 124);
			this.LabelAgentPhone.Name = "LabelAgentPhone";
			this.LabelAgentPhone.Size = new Size(56, 16);
			this.LabelAgentPhone.TabIndex = 18;
			this.LabelAgentPhone.Text = "Phone";

			this.LabelAgentState.Location = new Point(176, 100);
			this.LabelAgentState.Name = "LabelAgentState";
			this.LabelAgentState.Size = new Size(32, 16);
			this.LabelAgentState.TabIndex = 14;
			this.LabelAgentState.Text = "State";

			this.TextAgentZip.Location = new Point(320, 96);
			this.TextAgentZip.Name = "TextAgentZip";
			this.TextAgentZip.Size = new Size(76, 20);
			this.TextAgentZip.TabIndex = 17;
			this.TextAgentZip.Text = "";
			this.TextAgentZip.TextChanged += new EventHandler(this.TextAgentZip_TextChanged);

			this.LabelAgentZip.Location = new Point(260, 100);
			this.LabelAgentZip.Name = "LabelAgentZip";
			this.LabelAgentZip.Size = new Size(56, 16);
			this.LabelAgentZip.TabIndex = 16;
			this.LabelAgentZip.Text = "Zip Code";

			this.DropAgentState.DropDownStyle = ComboBoxStyle.DropDownList;
			this.DropAgentState.Location = new Point(212, 96);
			this.DropAgentState.Name = "DropAgentState";
			this.DropAgentState.Size = new Size(44, 21);
			this.DropAgentState.TabIndex = 15;
			this.DropAgentState.SelectedIndexChanged += new EventHandler(this.DropAgentState_SelectedIndexChanged);

			this.TextAgentCity.Location = new Point(64, 96);
			this.TextAgentCity.Name = "TextAgentCity";
			this.TextAgentCity.Size = new Size(108, 20);
			this.TextAgentCity.TabIndex = 13;
			this.TextAgentCity.Text = "";
			this.TextAgentCity.TextChanged += new EventHandler(this.TextAgentCity_TextChanged);

			this.LabelAgentCity.Location = new Point(8, 100);
			this.LabelAgentCity.Name = "LabelAgentCity";
			this.LabelAgentCity.Size = new Size(56, 16);
			this.LabelAgentCity.TabIndex = 12;
			this.LabelAgentCity.Text = "City";

			this.TextAgentAddress.Location = new Point(64, 72);
			this.TextAgentAddress.Name = "TextAgentAddress";
			this.TextAgentAddress.Size = new Size(332, 20);
			this.TextAgentAddress.TabIndex = 11;
			this.TextAgentAddress.Text = "";
			this.TextAgentAddress.TextChanged += new EventHandler(this.TextAgentAddress_TextChanged);

			this.LabelAgentAddress.Location = new Point(8, 76);
			this.LabelAgentAddress.Name = "LabelAgentAddress";
			this.LabelAgentAddress.Size = new Size(56, 16);
			this.LabelAgentAddress.TabIndex = 10;
			this.LabelAgentAddress.Text = "Address";

			this.TextAgentAgency.Location = new Point(64, 48);
			this.TextAgentAgency.Name = "TextAgentAgency";
			this.TextAgentAgency.Size = new Size(332, 20);
			this.TextAgentAgency.TabIndex = 9;
			this.TextAgentAgency.Text = "";
			this.TextAgentAgency.TextChanged += new EventHandler(this.TextAgentAgency_TextChanged);

			this.LabelAgentAgency.Location = new Point(8, 52);
			this.LabelAgentAgency.Name = "LabelAgentAgency";
			this.LabelAgentAgency.Size = new Size(56, 16);
			this.LabelAgentAgency.TabIndex = 8;
			this.LabelAgentAgency.Text = "Company";

			this.TextAgentNameLast.Location = new Point(288, 24);
			this.TextAgentNameLast.Name = "TextAgentNameLast";
			this.TextAgentNameLast.Size = new Size(108, 20);
			this.TextAgentNameLast.TabIndex = 6;
			this.TextAgentNameLast.Text = "";
			this.TextAgentNameLast.TextChanged += new EventHandler(this.TextAgentNameLast_TextChanged);

			this.TextAgentNameMiddle.Location = new Point(176, 24);
			this.TextAgentNameMiddle.Name = "TextAgentNameMiddle";
			this.TextAgentNameMiddle.Size = new Size(108, 20);
			this.TextAgentNameMiddle.TabIndex = 4;
			this.TextAgentNameMiddle.Text = "";
			this.TextAgentNameMiddle.TextChanged += new EventHandler(this.TextAgentNameMiddle_TextChanged);

			this.TextAgentNameFirst.Location = new Point(64, 24);
			this.TextAgentNameFirst.Name = "TextAgentNameFirst";
			this.TextAgentNameFirst.Size = new Size(108, 20);
			this.TextAgentNameFirst.TabIndex = 2;
			this.TextAgentNameFirst.Text = "";
			this.TextAgentNameFirst.TextChanged += new EventHandler(this.TextAgentNameFirst_TextChanged);

			this.LabelAgentName.Location = new Point(8, 28);
			this.LabelAgentName.Name = "LabelAgentName";
			this.LabelAgentName.Size = new Size(56, 16);
			this.LabelAgentName.TabIndex = 0;
			this.LabelAgentName.Text = "Name";

			this.LabelAgentNameLast.Location = new Point(292, 8);
			this.LabelAgentNameLast.Name = "LabelAgentNameLast";
			this.LabelAgentNameLast.Size = new Size(44, 16);
			this.LabelAgentNameLast.TabIndex = 5;
			this.LabelAgentNameLast.Text = "Last";

			this.LabelAgentNameMiddle.Location = new Point(180, 8);
			this.LabelAgentNameMiddle.Name = "LabelAgentNameMiddle";
			this.LabelAgentNameMiddle.Size = new Size(44, 16);
			this.LabelAgentNameMiddle.TabIndex = 3;
			this.LabelAgentNameMiddle.Text = "Middle";

			this.LabelAgentNameFirst.Location = new Point(68, 8);
			this.LabelAgentNameFirst.Name = "LabelAgentNameFirst";
			this.LabelAgentNameFirst.Size = new Size(44, 16);
			this.LabelAgentNameFirst.TabIndex = 1;
			this.LabelAgentNameFirst.Text = "First";

			this.PageBefore.Controls.Add(this.GroupHome);
			this.PageBefore.Controls.Add(this.GroupAsset);
			this.PageBefore.Location = new Point(4, 22);
			this.PageBefore.Name = "PageBefore";
			this.PageBefore.Size = new Size(716, 633);
			this.PageBefore.TabIndex = 3;
			this.PageBefore.Text = "Before";

			this.GroupHome.Controls.Add(this.TextHomeRate);
			this.GroupHome.Controls.Add(this.LabelHomeRate);
			this.GroupHome.Controls.Add(this.PanelHome);
			this.GroupHome.Controls.Add(this.GroupCredit);
			this.GroupHome.Controls.Add(this.GroupMortgage);
			this.GroupHome.Controls.Add(this.TextHomeValue);
			this.GroupHome.Controls.Add(this.LabelHomeValue);
			this.GroupHome.Location = new Point(8, 236);
			this.GroupHome.Name = "GroupHome";
			this.GroupHome.Size = new Size(704, 176);
			this.GroupHome.TabIndex = 1;
			this.GroupHome.TabStop = false;
			this.GroupHome.Text = "Residence";

			this.TextHomeRate.Location = new Point(160, 60);
			this.TextHomeRate.Name = "TextHomeRate";
			this.TextHomeRate.Size = new Size(52, 20);
			this.TextHomeRate.TabIndex = 3;
			this.TextHomeRate.Text = "";
			this.TextHomeRate.TextAlign = HorizontalAlignment.Right;
			this.TextHomeRate.Leave += new EventHandler(this.TextHomeRate_Leave);
			this.TextHomeRate.Enter += new EventHandler(this.TextHomeRate_Enter);

			this.LabelHomeRate.Location = new Point(8, 64);
			this.LabelHomeRate.Name = "LabelHomeRate";
			this.LabelHomeRate.Size = new Size(116, 16);
			this.LabelHomeRate.TabIndex = 2;
			this.LabelHomeRate.Text = "Appreciation Rate";

			this.PanelHome.Controls.Add(this.TextHomeCost);
			this.PanelHome.Controls.Add(this.LabelHomeCost);
			this.PanelHome.Location = new Point(8, 84);
			this.PanelHome.Name = "PanelHome";
			this.PanelHome.Size = new Size(208, 24);
			this.PanelHome.TabIndex = 4;

			this.TextHomeCost.Location = new Point(120, 0);
			this.TextHomeCost.Name = "TextHomeCost";
			this.TextHomeCost.Size = new Size(84, 20);
			this.TextHomeCost.TabIndex = 3;

			InitializeAssets();
			InitializeIncome();
			InitializeResults();
			InitializePrint();
		}
	}
}
