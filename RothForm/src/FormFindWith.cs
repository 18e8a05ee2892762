/*
 * Shows a dialog table of withdrawal figures for each age from AgeStart up to but not including
 * AgeStop, read from the Packet given to the constructor. The constructor reads the age range and
 * the "Find" sub-packet. Load scales the form, restores its saved placement from the ini file,
 * then fills the grid. Closing writes the placement back unless the close was cancelled. ShowList
 * writes three heading rows and calls ShowItem once per age.
 */
using System;

using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;

using Library;

namespace RothForm
{
	public class FormFindWith : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel PanelPush;
		private System.Windows.Forms.Button PushCancel;
		private System.Windows.Forms.Button PushOK;
		private Library.CtrlLedger GridResult;

		private string IName; // name in .ini
		public Library.InitFile Init; // init file

		private Library.Sizer TheSizer; // sizer
		private float GrowRate; // rate to grow at
		private int AgeStart;
		private int AgeStop;

		private Packet DataFind; // to show

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// find_out must hold "AgeStart", "AgeStop" and a "Find" packet; they are read once here,
		/// so later changes to the packet never reach the grid.
		/// </summary>
		public FormFindWith (float grow_rate, Packet find_out) : base()
		{
			// init
			this.InitializeComponent();

			// init vars
			this.IName = "FormFindWith.Init";
			this.Init = new Library.InitFile();
			this.TheSizer = new Sizer(this);
			this.GrowRate = grow_rate;
			this.AgeStart = find_out.GetInt32("AgeStart");
			this.AgeStop = find_out.GetInt32("AgeStop");
			this.DataFind = find_out.GetPacket("Find");

		} // Form ()

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.PanelPush = new System.Windows.Forms.Panel();
            this.PushCancel = new System.Windows.Forms.Button();
            this.PushOK = new System.Windows.Forms.Button();
            this.GridResult = new Library.CtrlLedger();
            this.PanelPush.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelPush
            // 
            this.PanelPush.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PanelPush.Controls.Add(this.PushCancel);
            this.PanelPush.Controls.Add(this.PushOK);
            this.PanelPush.Location = new System.Drawing.Point(256, 292);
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
            // GridResult
            // 
            this.GridResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridResult.AutoSelect = Library.LedgerAutoSelect.None;
            this.GridResult.CanScrollH = false;
            this.GridResult.CanScrollV = true;
            this.GridResult.CellAlignX = Library.AlignX.LEFT;
            this.GridResult.CellAlignY = Library.AlignY.TOP;
            this.GridResult.Effects = false;
            this.GridResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.GridResult.FootnoteSize = 0;
            this.GridResult.GridLines = Library.LedgerGridLines.None;
            this.GridResult.HeadingSize = 0;
            this.GridResult.HotTracking = false;
            this.GridResult.Location = new System.Drawing.Point(4, 4);
            this.GridResult.Name = "GridResult";
            this.GridResult.SelectedX = -1;
            this.GridResult.SelectedY = -1;
            this.GridResult.Size = new System.Drawing.Size(648, 284);
            this.GridResult.TabIndex = 0;
            this.GridResult.TabStop = false;
            this.GridResult.TipActive = false;
            // 
            // FormFindWith
            // 
            this.AcceptButton = this.PushOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.PushCancel;
            this.ClientSize = new System.Drawing.Size(656, 326);
            this.ControlBox = false;
            this.Controls.Add(this.GridResult);
            this.Controls.Add(this.PanelPush);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(664, 320);
            this.Name = "FormFindWith";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Find Withdrawals";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormFindWith_Closing);
            this.Load += new System.EventHandler(this.FormFindWith_Load);
            this.PanelPush.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void FormFindWith_Load(object sender, System.EventArgs e)
		{
			// Scaling runs before the ini file is read, so the stored size and position are
			// applied last.
			this.TheSizer.Update(this.GrowRate);
			this.TheSizer.FormMin(this.GrowRate);
			this.Init.FileLoad(this.IName);
			this.Init.FormLoad(this);
			this.ShowList();
		}

		private void FormFindWith_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Another handler may already have cancelled the close; placement is saved only when
			// the form really closes.
			if (!e.Cancel)
			{
				this.Init.FormSave(this);
				this.Init.FileSave(this.IName);
			}
		}

		// create the display list
		private void ShowList()
		{
			this.GridResult.Suspend();
			this.GridResult.Reset();
			this.GridResult.CanScrollV = true;
			this.GridResult.CanScrollH = true;

			// headings
			this.GridResult.HeadingSize = 3;
			this.GridResult.FontName = this.GridResult.Font.Name;
			// Headings use 1.25 times the grid font, truncated: a 12 point font gives 15.
			this.GridResult.FontSize = (int)(this.GridResult.Font.Size * 1.25F);
			this.GridResult.FontBold = true;
			this.GridResult.FontItalic = false;
			this.GridResult.FontUnder = false;
			this.GridResult.CellAlignX = AlignX.CENTER;
			// The indexer takes column first, then row; each heading reads down rows 1 to 3, so
			// column 5 shows Required, Minimum, Distribution.
			this.GridResult[1, 3] = "Age";
			this.GridResult[2, 1] = "Total";
			this.GridResult[2, 2] = "Desired";
			this.GridResult[2, 3] = "Income";
			this.GridResult[3, 2] = "Specified";
			this.GridResult[3, 3] = "Income";
			this.GridResult[4, 2] = "Specified";
			this.GridResult[4, 3] = "Withdrawals";
			this.GridResult[5, 1] = "Required";
			this.GridResult[5, 2] = "Minimum";
			this.GridResult[5, 3] = "Distribution";
			this.GridResult[6, 1] = "Proposed";
			this.GridResult[6, 2] = "Additional";
			this.GridResult[6, 3] = "Withdrawals";
			this.GridResult[7, 2] = "Plan";
			this.GridResult[7, 3] = "Balance";
			// Each heading row height is fitted only after all its labels are set.
			this.GridResult.YSize(1, this.GridResult.YAuto(1));
			this.GridResult.YSize(2, this.GridResult.YAuto(2));
			this.GridResult.YSize(3, this.GridResult.YAuto(3));
			// The font goes back to the base size and plain style before the detail cells are
			// written.
			this.GridResult.FontName = this.GridResult.Font.Name;
			this.GridResult.FontSize = (int)(this.GridResult.Font.Size * 1.00F);
			this.GridResult.FontBold = false;
			this.GridResult.FontItalic = false;
			this.GridResult.FontUnder = false;

			// detail
			for (int age = this.AgeStart; age < this.AgeStop; age++)
			{
				this.ShowItem(age);
			}

			// adjust
			int size = (int)(this.GridResult.Font.Size * 1.00F);
			this.GridResult.XSize(1, size * 3);
			this.GridResult.XSize(2, size * 8);
			this.GridResult.XSize(3, size * 8);
			this.GridResult.XSize(4, size * 8);
			this.GridResult.XSize(5, size * 8);
			this.GridResult.XSize(6, size * 8);
			this.GridResult.XSize(7, size * 8);

			// done
			this.GridResult.Resume();
		} // private void ShowList ()

		private void ShowItem (int k)
		{
			// Detail rows start just below the headings: with AgeStart 60 and three heading rows,
			// age 60 goes on row 4 and age 61 on row 5.
			int row = k - this.AgeStart + (this.GridResult.HeadingSize + 1);

			this.GridResult.CellAlignX = AlignX.RIGHT;
			this.GridResult[1, row] = k.ToString();
			this.GridResult[2, row] = TextForm.SetDollar(this.DataFind.GetDecimal("Desired", k), 0);
			this.GridResult[3, row] = TextForm.SetDollar(this.DataFind.GetDecimal("Income", k), 0);
			this.GridResult[4, row] = TextForm.SetDollar(this.DataFind.GetDecimal("Withdrawal", k), 0);
			this.GridResult[5, row] = TextForm.SetDollar(this.DataFind.GetDecimal("Minimum", k), 0);
			decimal shortage = this.DataFind.GetDecimal("Shortage", k);
			decimal avail = this.DataFind.GetDecimal("Available", k);
			// The shortage cell is dark red when the shortage exceeds Available and dark green
			// when it is covered; a zero or negative shortage keeps the current text color.
			if (shortage > 0.00M)
			{
				if (shortage > avail)
				{
					this.GridResult.ColorOfText = Color.FromKnownColor(KnownColor.DarkRed);
				}
				else
				{
					this.GridResult.ColorOfText = Color.FromKnownColor(KnownColor.DarkGreen);
				}
			}
			this.GridResult[6, row] = TextForm.SetDollar(this.DataFind.GetDecimal("Shortage", k), 0);
			// The color is reset so that Balance and the next row are not tinted.
			this.GridResult.ColorOfText = this.GridResult.ForeColor;
			this.GridResult[7, row] = TextForm.SetDollar(this.DataFind.GetDecimal("Balance", k), 0);
			this.GridResult.YSize(row, this.GridResult.YAuto(row));
		} // void ShowItem ()

	} // class
} // namespace
