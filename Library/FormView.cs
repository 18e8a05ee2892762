/*
 * A modal year-by-age grid editor. A caller calls Reset with the age range, calls Add once per
 * column, sets amounts through the indexer, and shows the form. It reads the amounts back after
 * OK. On Load, Init restores saved form settings and Fill builds the grid from the stored values.
 * While the user types, cell validation refuses text that is not an amount. A close with OK ends
 * any edit and has Pull copy every cell back. Init saves its settings on every close that is not
 * cancelled.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Library;

// FormView lives in namespace RothForm: RothForm's files name it without "using Library".
namespace RothForm
{
	/// <summary>
	/// Year-by-age editor: one row per age from Reset's first to last age (inclusive), an Age
	/// column and one column of amounts per Add. Values are read and written as this[col, age];
	/// edits are kept only when the dialog closes with OK.
	/// </summary>
	public class FormView : Form
	{
		private class Column
		{
			public int Decimals;
			public decimal[] Values;
		}

		private DataGridView GridView;
		private Button PushOK;
		private Button PushCancel;
		private Button PushHelp;
		private Panel PanelButtons;

		private string IName = "FormView.Init";
		private Sizer TheSizer;
		private float GrowRate;
		private int AgeFirst = 0;
		private int AgeLast = -1;
		private ArrayList columns = new ArrayList();
		private ArrayList heads = new ArrayList();

		public InitFile Init;
		public CallbackShowHelpFile ShowHelpFile;

		public FormView(float grow_rate)
		{
			InitializeComponent();
			Init = new InitFile();
			TheSizer = new Sizer(this);
			GrowRate = grow_rate;
		}

		private void InitializeComponent()
		{
			GridView = new DataGridView();
			PushOK = new Button();
			PushCancel = new Button();
			PushHelp = new Button();
			PanelButtons = new Panel();
			((System.ComponentModel.ISupportInitialize)GridView).BeginInit();
			SuspendLayout();
			GridView.AllowUserToAddRows = false;
			GridView.AllowUserToDeleteRows = false;
			GridView.AllowUserToResizeRows = false;
			GridView.RowHeadersVisible = false;
			GridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
			GridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			GridView.Dock = DockStyle.Fill;
			GridView.Name = "GridView";
			GridView.TabIndex = 0;
			GridView.CellValidating += new DataGridViewCellValidatingEventHandler(GridView_CellValidating);
			PanelButtons.Dock = DockStyle.Bottom;
			PanelButtons.Height = 40;
			PanelButtons.Controls.Add(PushOK);
			PanelButtons.Controls.Add(PushCancel);
			PanelButtons.Controls.Add(PushHelp);
			PushOK.Text = "OK";
			PushOK.Name = "PushOK";
			PushOK.Location = new Point(8, 8);
			PushOK.Size = new Size(75, 24);
			PushOK.TabIndex = 1;
			PushOK.DialogResult = DialogResult.OK;
			PushCancel.Text = "Cancel";
			PushCancel.Name = "PushCancel";
			PushCancel.Location = new Point(88, 8);
			PushCancel.Size = new Size(75, 24);
			PushCancel.TabIndex = 2;
			PushCancel.DialogResult = DialogResult.Cancel;
			PushHelp.Text = "Help";
			PushHelp.Name = "PushHelp";
			PushHelp.Location = new Point(168, 8);
			PushHelp.Size = new Size(75, 24);
			PushHelp.TabIndex = 3;
			PushHelp.Click += new EventHandler(PushHelp_Click);
			AcceptButton = PushOK;
			CancelButton = PushCancel;
			ClientSize = new Size(260, 400);
			MinimumSize = new Size(268, 200);
			Controls.Add(GridView);
			Controls.Add(PanelButtons);
			Font = new Font("Microsoft Sans Serif", 8.25F);
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Name = "FormView";
			Load += new EventHandler(FormView_Load);
			Closing += new System.ComponentModel.CancelEventHandler(FormView_Closing);
			((System.ComponentModel.ISupportInitialize)GridView).EndInit();
			ResumeLayout(false);
		}

		/// <summary>
		/// Starts over with no columns, for the ages first..last inclusive.
		/// </summary>
		public void Reset(int first, int last)
		{
			AgeFirst = first;
			AgeLast = last;
			columns.Clear();
			heads.Clear();
		}

		/// <summary>
		/// Adds a column of amounts headed by the lines given; format 1 groups thousands; decimals
		/// is the number of places shown and kept.
		/// </summary>
		public void Add(string[] heading, int format, int decimals)
		{
			Column c = new Column();
			c.Decimals = decimals;
			// The array is sized from the current age range, so Reset must come before Add. For
			// ages 60 to 64 there are five slots. If the last age is below the first, the array is
			// empty.
			c.Values = new decimal[Math.Max(0, AgeLast - AgeFirst + 1)];
			columns.Add(c);
			heads.Add(string.Join("\n", heading));
		}

		public decimal this[int col, int age]
		{
			get { return ((Column)columns[col]).Values[age - AgeFirst]; }
			set
			{
				Column c = (Column)columns[col];
				// Every write is rounded to the column's places. Math.Round on a decimal rounds
				// half to even, so with 2 decimals 12.345 is kept as 12.34. An age outside the
				// range throws.
				c.Values[age - AgeFirst] = Math.Round(value, c.Decimals);
			}
		}

		private void Fill()
		{
			GridView.Columns.Clear();
			GridView.Rows.Clear();
			DataGridViewTextBoxColumn age = new DataGridViewTextBoxColumn();
			age.HeaderText = "Age";
			age.ReadOnly = true;
			age.SortMode = DataGridViewColumnSortMode.NotSortable;
			age.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			age.DefaultCellStyle.BackColor = SystemColors.Control;
			GridView.Columns.Add(age);
			for (int i = 0; i < columns.Count; i++)
			{
				DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
				col.HeaderText = (string)heads[i];
				col.SortMode = DataGridViewColumnSortMode.NotSortable;
				col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
				col.HeaderCell.Style.WrapMode = DataGridViewTriState.True;
				GridView.Columns.Add(col);
			}
			// There is one row per age, and the row index is the age minus AgeFirst. Pull relies
			// on this order to map rows back to ages.
			for (int a = AgeFirst; a <= AgeLast; a++)
			{
				object[] row = new object[columns.Count + 1];
				row[0] = a.ToString();
				for (int i = 0; i < columns.Count; i++)
				{
					row[i + 1] = TextForm.SetReal(this[i, a], ((Column)columns[i]).Decimals);
				}
				GridView.Rows.Add(row);
			}
			GridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
			foreach (DataGridViewColumn c in GridView.Columns)
			{
				// Each column is at least 70 pixels scaled by GrowRate. For example, a rate of
				// 1.25 gives (int)87.5 = 87.
				c.Width = Math.Max(c.Width, (int)(70 * GrowRate));
			}
		}

		/// <summary>
		/// An amount as typed: digits with optional "$", "," and sign; blank is 0.
		/// </summary>
		private static bool Parse(string text, out decimal v)
		{
			// "$" and "," are stripped before parsing, so " $1,234.50 " becomes 1234.50. The
			// invariant culture makes "." the only decimal point.
			string s = (text == null) ? "" : text.Replace("$", "").Replace(",", "").Trim();
			if (s.Length == 0)
			{
				v = 0m;
				return true;
			}
			return decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out v);
		}

		private void GridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Column 0 is the read-only Age column, so it is not checked.
			if (e.ColumnIndex < 1) return;
			decimal v;
			if (!Parse(Convert.ToString(e.FormattedValue), out v))
			{
				MessageBox.Show(this, "Enter an amount", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Cancelling the event keeps focus in the cell until its text parses.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Takes every amount from the grid; false, with the cell selected, on one that is not a
		/// number.
		/// </summary>
		private bool Pull()
		{
			for (int row = 0; row < GridView.Rows.Count; row++)
			{
				for (int i = 0; i < columns.Count; i++)
				{
					DataGridViewCell cell = GridView.Rows[row].Cells[i + 1];
					decimal v;
					if (!Parse(Convert.ToString(cell.Value), out v))
					{
						GridView.CurrentCell = cell;
						MessageBox.Show(this, "Enter an amount", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
					// Each row maps back to an age by adding AgeFirst, and the write goes through
					// the indexer, so it is rounded. Cells before a bad one are already stored
					// when Pull returns false.
					this[i, AgeFirst + row] = v;
				}
			}
			return true;
		}

		private void FormView_Load(object sender, EventArgs e)
		{
			TheSizer.Update(GrowRate);
			TheSizer.FormMin(GrowRate);
			Init.FileLoad(IName);
			Init.FormLoad(this);
			Fill();
		}

		private void FormView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only an OK close takes amounts from the grid. Cancel leaves the stored values as
			// they were but still saves Init's settings.
			if (DialogResult == DialogResult.OK)
			{
				// A cell still being typed in is taken as entered.
				if (GridView.IsCurrentCellInEditMode && !GridView.EndEdit())
				{
					// If a pending edit cannot end, the dialog stays open, and the CellValidating
					// warning has already been shown.
					e.Cancel = true;
					return;
				}
				if (!Pull())
				{
					e.Cancel = true;
					return;
				}
			}
			Init.FormSave(this);
			Init.FileSave(IName);
		}

		private void PushHelp_Click(object sender, EventArgs e)
		{
			if (ShowHelpFile != null) ShowHelpFile("View");
		}
	}
}
