/*
 * Shows the ProdList in a ledger grid, two heading rows followed by one row per product, and lets
 * the user pick one row. Load sizes the form, restores its saved settings from the init file named
 * by IName, then fills the grid and preselects DefSelected. Closing with OK is refused while no
 * row is selected, and the settings are saved only when the close goes ahead. Double-clicking a
 * hit row presses OK, which sends the choice through the same check.
 */
namespace RothForm {
using Library;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public class FormSelect : Form {
	private System.Windows.Forms.Panel PanelPush;
	private System.Windows.Forms.Button PushCancel;
	private System.Windows.Forms.Button PushOK;
	private Library.CtrlLedger GridList;
	private string IName;
	public InitFile Init;
	private Sizer TheSizer;
	private float GrowRate;
	private ProdList TheList;
	private int DefSelected;
	public CallbackShowHelpFile ShowHelpFile;
	private System.ComponentModel.Container components = null;

	public FormSelect(float grow_rate, ProdList prod_list, int def_selected) {
		InitializeComponent();
		IName = "FormSelect.Init";
		Init = new InitFile();
		TheSizer = new Sizer(this);
		GrowRate = grow_rate;
		TheList = prod_list;
		DefSelected = def_selected;
	}

	/// <summary>
	/// Reads and writes the ledger's SelectedY, which uses the same Y numbering as the cell
	/// indexer, where item rows follow the heading rows: list item 0 is row 3. DefSelected is
	/// assigned to SelectedY in that numbering as well.
	/// </summary>
	public int Selected {
		get { return GridList.SelectedY; }
		set { GridList.SelectedY = value; }
	}

	protected override void Dispose(bool disposing) {
		if(disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	private void InitializeComponent() {
		this.PanelPush = new System.Windows.Forms.Panel();
		this.PushCancel = new System.Windows.Forms.Button();
		this.PushOK = new System.Windows.Forms.Button();
		this.GridList = new Library.CtrlLedger();
		this.PanelPush.SuspendLayout();
		this.SuspendLayout();
		//
		// PanelPush
		//
		this.PanelPush.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
		this.PanelPush.Controls.Add(this.PushCancel);
		this.PanelPush.Controls.Add(this.PushOK);
		this.PanelPush.Location = new System.Drawing.Point(144, 152);
		this.PanelPush.Name = "PanelPush";
		this.PanelPush.Size = new System.Drawing.Size(144, 32);
		this.PanelPush.TabIndex = 1;
		//
		// PushCancel
		//
		this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.PushCancel.Location = new System.Drawing.Point(76, 4);
		this.PushCancel.Name = "PushCancel";
		this.PushCancel.Size = new System.Drawing.Size(64, 24);
		this.PushCancel.TabIndex = 1;
		this.PushCancel.Text = "Cancel";
		//
		// PushOK
		//
		this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.PushOK.Location = new System.Drawing.Point(4, 4);
		this.PushOK.Name = "PushOK";
		this.PushOK.Size = new System.Drawing.Size(64, 24);
		this.PushOK.TabIndex = 0;
		this.PushOK.Text = "OK";
		//
		// GridList
		//
		this.GridList.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
		this.GridList.AutoSelect = Library.LedgerAutoSelect.Cell;
		this.GridList.CanScrollH = true;
		this.GridList.CanScrollV = true;
		this.GridList.CellAlignX = Library.AlignX.LEFT;
		this.GridList.CellAlignY = Library.AlignY.TOP;
		this.GridList.Effects = true;
		this.GridList.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.GridList.FootnoteSize = 0;
		this.GridList.GridLines = Library.LedgerGridLines.None;
		this.GridList.HeadingSize = 0;
		this.GridList.HotTracking = false;
		this.GridList.Location = new System.Drawing.Point(4, 4);
		this.GridList.Name = "GridList";
		this.GridList.SelectedX = -1;
		this.GridList.SelectedY = -1;
		this.GridList.Size = new System.Drawing.Size(424, 144);
		this.GridList.TabIndex = 0;
		this.GridList.TabStop = false;
		this.GridList.TipActive = false;
		this.GridList.DoubleClick += new System.EventHandler(this.GridList_DoubleClick);
		//
		// FormSelect
		//
		this.AcceptButton = this.PushOK;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.PushCancel;
		this.ClientSize = new System.Drawing.Size(432, 186);
		this.ControlBox = false;
		this.Controls.Add(this.GridList);
		this.Controls.Add(this.PanelPush);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(440, 180);
		this.Name = "FormSelect";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Select a Product";
		this.Closing += new System.ComponentModel.CancelEventHandler(this.FormSelect_Closing);
		this.Load += new System.EventHandler(this.FormSelect_Load);
		this.PanelPush.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion

	private void FormSelect_Load(object sender, System.EventArgs e) {
		// sizer
		TheSizer.Update(GrowRate);
		TheSizer.FormMin(GrowRate);
		// init
		Init.FileLoad(IName);
		Init.FormLoad(this);
		ShowList();
	}

	private void FormSelect_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
		if(DialogResult == DialogResult.OK) {
			if(GridList.SelectedY == -1) {
				MessageBox.Show(this,"Select a product.","Error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				GridList.Focus();
				e.Cancel = true;
			}
		}
		// Skipping the save on a refused close means the settings are written only once, when the
		// form really closes.
		if(!e.Cancel) {
			// init
			Init.FormSave(this);
			Init.FileSave(IName);
		}
	}

	private void GridList_DoubleClick(object sender, System.EventArgs e) {
		// convert screen to control
		Point screen_pos = Cursor.Position;
		// Subtracting the grid's screen origin turns the cursor position into grid coordinates: a
		// cursor at (500, 300) over a grid whose origin is (420, 260) gives (80, 40).
		Point ctrl_pos = GridList.PointToScreen(Point.Empty);
		int ctrl_x = screen_pos.X - ctrl_pos.X;
		int ctrl_y = screen_pos.Y - ctrl_pos.Y;
		// hit test it
		int hit_x = 0;
		int hit_y = 0;
		GridList.HitTest(ctrl_x,ctrl_y,ref hit_x,ref hit_y);
		// Only a nonzero hit_y from HitTest presses OK. PerformClick sets DialogResult to OK, so
		// Closing still rejects an empty selection.
		if(hit_y != 0) {
			if(PushOK.Enabled) {
				PushOK.PerformClick();
			}
		}
	}

	private void ShowList() {
		GridList.Suspend();
		GridList.Reset();
		GridList.CanScrollV = true;
		GridList.CanScrollH = true;
		GridList.HotTracking = false;
		GridList.TipActive = false;
		GridList.Effects = true;
		GridList.AutoSelect = LedgerAutoSelect.OneBand;
		// define headings
		GridList.HeadingSize = 2;
		GridList.FontName = GridList.Font.Name;
		// Heading text is 1.25 times the grid font, truncated: a 12-point font gives 15. Each
		// heading row is 120 percent of that, 18.
		GridList.FontSize = (int)(GridList.Font.Size * 1.25f);
		GridList.FontBold = true;
		GridList.FontItalic = false;
		GridList.FontUnder = false;
		GridList.YSize(1,GridList.FontSize * 120 / 100);
		GridList.YSize(2,GridList.FontSize * 120 / 100);
		// first header
		GridList.CellAlignX = AlignX.LEFT;
		GridList[1,2] = "Company";
		GridList[2,2] = "Product";
		GridList.CellAlignX = AlignX.CENTER;
		GridList[3,1] = "Premium";
		GridList[3,2] = "Range";
		GridList[4,1] = "Interest";
		GridList[4,2] = "Rate";
		GridList[5,1] = "Bonus";
		GridList[5,2] = "Rate";
		GridList[6,1] = "Premium";
		GridList[6,2] = "Bonus";
		GridList[7,1] = "Surrender";
		GridList[7,2] = "Charges";
		GridList[8,1] = "Income";
		GridList[8,2] = "Rider";
		// items
		GridList.FontName = GridList.Font.Name;
		GridList.FontSize = (int)(GridList.Font.Size);
		GridList.FontBold = false;
		GridList.FontItalic = false;
		GridList.FontUnder = false;
		int count = TheList.Count;
		for(int i=0; i<count; i++) {
			ShowItem(i);
		}
		// Each column gets its auto width plus the font size, truncated, as padding.
		GridList.XSize(1,GridList.XAuto(1) + (int)(GridList.Font.Size)); // space
		GridList.XSize(2,GridList.XAuto(2) + (int)(GridList.Font.Size)); // space
		GridList.XSize(3,GridList.XAuto(3) + (int)(GridList.Font.Size)); // space
		GridList.XSize(4,GridList.XAuto(4) + (int)(GridList.Font.Size)); // space
		GridList.XSize(5,GridList.XAuto(5) + (int)(GridList.Font.Size)); // space
		GridList.XSize(6,GridList.XAuto(6) + (int)(GridList.Font.Size)); // space
		GridList.XSize(7,GridList.XAuto(7) + (int)(GridList.Font.Size)); // space
		GridList.XSize(8,GridList.XAuto(8) + (int)(GridList.Font.Size)); // space
		GridList.SelectedY = DefSelected;
		GridList.Resume();
	}

	private void ShowItem(int k) {
		ProdItem item = TheList[k];
		// Skips the heading rows: with HeadingSize 2, item k goes to row k + 3.
		int i = k + (GridList.HeadingSize + 1);
		GridList.YSize(i,GridList.FontSize * 120 / 100);
		GridList.CellAlignX = AlignX.LEFT;
		GridList[1,i] = item.CompanyName;
		GridList[2,i] = item.ProductName;
		GridList.CellAlignX = AlignX.CENTER;
		GridList[3,i] = TextForm.SetDollar(item.PremMin,0) + " to " + TextForm.SetDollar(item.PremMax,0);
		GridList.CellAlignX = AlignX.RIGHT;
		// interest based on indexing
		string interest = string.Empty;
		// Indexed takes precedence over Variable. Only a product that is neither shows a fixed
		// rate to three decimals.
		if(item.IsIndexed) {
			interest = "Indexed";
		}
		else if(item.IsVariable) {
			interest = "Variable";
		}
		else {
			interest = TextForm.SetPercent(item.IRate,3);
		}
		GridList[4,i] = interest;
		string bonus_rate = string.Empty;
		string bonus_prem = string.Empty;
		// A bonus of zero or less leaves its cell blank instead of showing a zero percentage.
		if(item.BonusRate > 0) {
			bonus_rate = TextForm.SetPercent(item.BonusRate,3);
		}
		if(item.BonusPrem > 0) {
			bonus_prem = TextForm.SetPercent(item.BonusPrem,3);
		}
		GridList[5,i] = bonus_rate;
		GridList[6,i] = bonus_prem;
		GridList[7,i] = item.YearSurr.ToString() + " Years";
		if(item.RiderIndex > 0) {
			GridList[8,i] = "Yes";
		}
		else {
			GridList[8,i] = "No";
		}
	}
}
}
