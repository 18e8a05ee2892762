/*
 * A dialog for editing one dependent: name parts, either a birthdate or a typed age, and sex. The
 * caller sets Data to fill the controls, shows the form, and reads Data back after OK; the setter
 * ends with ResolveDOB, which decides whether the date box or the age box is live and derives the
 * age from the date. Window layout is read from the init file named by IName on Load and written
 * back on a close that goes ahead. Help is routed through the optional ShowHelpFile callback.
 */
using System;

using System.Windows.Forms;
using System.Data;
using System.Drawing;

using System.ComponentModel;
using Library;

namespace RothForm
{
	/// <summary>
	/// Dialog for one dependent. Data carries the fields in and out as a Packet, and OK is refused
	/// until some part of the name is filled in.
	/// </summary>
	public class FormDepend : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button PushCancel;
		private System.Windows.Forms.Button PushOK;
		internal System.Windows.Forms.Button PushHelp;
		private System.Windows.Forms.RadioButton RadioDependSexFemale;
		private System.Windows.Forms.RadioButton RadioDependSexMale;
		private System.Windows.Forms.Label LabelDependSex;
		private System.Windows.Forms.TextBox TextDependAge;
		private System.Windows.Forms.Label LabelDependAge;
		private System.Windows.Forms.CheckBox CheckDependDOB;
		private Library.CtrlDate DateDependDOB;
		private System.Windows.Forms.Label LabelDependDOB;
		private System.Windows.Forms.TextBox TextDependNameLast;
		private System.Windows.Forms.TextBox TextDependNameMiddle;
		private System.Windows.Forms.TextBox TextDependNameFirst;
		private System.Windows.Forms.Label LabelDependName;
		private System.Windows.Forms.Label LabelDependNameLast;
		private System.Windows.Forms.Label LabelDependNameMiddle;
		private System.Windows.Forms.Label LabelDependNameFirst;

		/// <summary>
		/// Key passed to both Init.FileLoad and Init.FileSave, so layout is read from and written
		/// to the same place.
		/// </summary>
		private string IName; // name in init file
		public Library.InitFile Init; // init file

		private System.ComponentModel.Container components = null;
		private Library.Sizer TheSizer; // sizer
		/// <summary>
		/// Handed to TheSizer on Load, for both Update and FormSize.
		/// </summary>
		private float GrowRate; // rate to grow at

		/// <summary>
		/// Optional; with no callback set, the Help button does nothing.
		/// </summary>
		public Library.CallbackShowHelpFile ShowHelpFile;

		public FormDepend (float grow_rate)
		{
			// init
			InitializeComponent();

			// init vars
			this.IName = "FormDepend.Init";
			this.Init = new Library.InitFile();
			this.TheSizer = new Sizer(this);
			this.GrowRate = grow_rate;

			// dependent date
			this.DateDependDOB.MinDate = new DateTime(1900, 1, 1);
			// This replaces the designer's fixed MaxDate so a birthdate can never be later than
			// today. Today is read once, when the form is built.
			this.DateDependDOB.MaxDate = DateTime.Today;
			// The box starts at today, which lies inside the range just set.
			this.DateDependDOB.Value = DateTime.Today;
		}

		// property - array of data
		public Library.Packet Data
		{
			// DOB is stored only while the birthdate box is checked, but Age is always stored from
			// the age box. ResolveAge fills that box whenever a birthdate is in use, here too, since
			// OK taken with Enter leaves the date box without its Leave.
			get
			{
				Library.Packet pack = new Library.Packet();

				// prepare
				string first = this.TextDependNameFirst.Text.Trim();
				string middle = this.TextDependNameMiddle.Text.Trim();
				string last = this.TextDependNameLast.Text.Trim();
				// Both full-name forms are built from the trimmed parts, so they agree with the
				// three parts stored below.
				string name = Library.PersonName.NameFull(first,middle,last);
				string reverse = Library.PersonName.NameFullReverse(first,middle,last);

				// set
				pack["NameFirst"] = first;
				pack["NameMiddle"] = middle;
				pack["NameLast"] = last;
				pack["Name"] = name;
				pack["NameReverse"] = reverse;
				if (this.CheckDependDOB.Checked)
				{
					pack["DOB"] = this.DateDependDOB.Value;
					this.ResolveAge();
				}
				// With the box unchecked this is whatever GetInt32 reads from the typed text; with
				// it checked, the ResolveAge call above has just rewritten that text from the
				// date.
				pack["Age"] = Library.TextForm.GetInt32(this.TextDependAge.Text);

				// Anything other than the male button, including neither button checked, is stored
				// as female.
				if (this.RadioDependSexMale.Checked) pack["Sex"] = Library.Gender.MALE;
				else pack["Sex"] = Library.Gender.FEMALE;

				// done
				return (pack);

			}
			set
			{
				// decode
				Library.Packet pack = value;

				// show
				this.TextDependNameFirst.Text = pack.GetString("NameFirst");
				this.TextDependNameMiddle.Text = pack.GetString("NameMiddle");
				this.TextDependNameLast.Text = pack.GetString("NameLast");

				// A stored DOB wins over a stored age. With no DOB, the date is reset to today and
				// the age box holds the value.
				if (pack.TestValue("DOB"))
				{
					// use DOB
					this.DateDependDOB.Value = pack.GetDateTime("DOB");
					// The age box is not filled here; ResolveDOB, called after both branches,
					// recomputes it from this date.
					this.CheckDependDOB.Checked = true;
				}
				else
				{
					// use age
					int age = pack.GetInt32("Age");
					this.TextDependAge.Text = Library.TextForm.SetInteger(age);
					this.DateDependDOB.Value = DateTime.Today;
					// CheckedChanged fires only when the value actually changes, so ResolveDOB is
					// also called explicitly after this branch to set the enabled boxes and the
					// age even when Checked was already equal.
					this.CheckDependDOB.Checked = false;
				}

				// resolve the set
				this.ResolveDOB();

				// Any Sex value other than male shows as female.
				if (pack.GetInt32("Sex") == Library.Gender.MALE)
				{
                    // Checking one radio button clears the other, since both sit directly on the
                    // form.
                    this.RadioDependSexMale.Checked = true;
				}
				else
				{
                    this.RadioDependSexFemale.Checked = true;
				}
			}
		}

		/// <summary>
		/// Releases the designer's component container, then lets the base form dispose its
		/// controls.
		/// </summary>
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
            this.RadioDependSexFemale = new System.Windows.Forms.RadioButton();
            this.RadioDependSexMale = new System.Windows.Forms.RadioButton();
            this.LabelDependSex = new System.Windows.Forms.Label();
            this.TextDependAge = new System.Windows.Forms.TextBox();
            this.LabelDependAge = new System.Windows.Forms.Label();
            this.CheckDependDOB = new System.Windows.Forms.CheckBox();
            this.DateDependDOB = new Library.CtrlDate();
            this.LabelDependDOB = new System.Windows.Forms.Label();
            this.TextDependNameLast = new System.Windows.Forms.TextBox();
            this.TextDependNameMiddle = new System.Windows.Forms.TextBox();
            this.TextDependNameFirst = new System.Windows.Forms.TextBox();
            this.LabelDependName = new System.Windows.Forms.Label();
            this.LabelDependNameLast = new System.Windows.Forms.Label();
            this.LabelDependNameMiddle = new System.Windows.Forms.Label();
            this.LabelDependNameFirst = new System.Windows.Forms.Label();
            this.PushCancel = new System.Windows.Forms.Button();
            this.PushOK = new System.Windows.Forms.Button();
            this.PushHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // RadioDependSexFemale
            // 
            this.RadioDependSexFemale.Location = new System.Drawing.Point(72, 88);
            this.RadioDependSexFemale.Name = "RadioDependSexFemale";
            this.RadioDependSexFemale.Size = new System.Drawing.Size(60, 16);
            this.RadioDependSexFemale.TabIndex = 14;
            this.RadioDependSexFemale.Text = "Female";
            // 
            // RadioDependSexMale
            // 
            this.RadioDependSexMale.Location = new System.Drawing.Point(72, 72);
            this.RadioDependSexMale.Name = "RadioDependSexMale";
            this.RadioDependSexMale.Size = new System.Drawing.Size(60, 16);
            this.RadioDependSexMale.TabIndex = 13;
            this.RadioDependSexMale.Text = "Male";
            // 
            // LabelDependSex
            // 
            this.LabelDependSex.Location = new System.Drawing.Point(8, 80);
            this.LabelDependSex.Name = "LabelDependSex";
            this.LabelDependSex.Size = new System.Drawing.Size(52, 16);
            this.LabelDependSex.TabIndex = 12;
            this.LabelDependSex.Text = "Sex";
            // 
            // TextDependAge
            // 
            this.TextDependAge.Location = new System.Drawing.Point(212, 48);
            this.TextDependAge.MaxLength = 2;
            this.TextDependAge.Name = "TextDependAge";
            this.TextDependAge.Size = new System.Drawing.Size(24, 20);
            this.TextDependAge.TabIndex = 11;
            this.TextDependAge.Text = "";
            this.TextDependAge.Leave += new System.EventHandler(this.TextDependAge_Leave);
            // 
            // LabelDependAge
            // 
            this.LabelDependAge.Location = new System.Drawing.Point(180, 52);
            this.LabelDependAge.Name = "LabelDependAge";
            this.LabelDependAge.Size = new System.Drawing.Size(28, 16);
            this.LabelDependAge.TabIndex = 10;
            this.LabelDependAge.Text = "Age";
            // 
            // CheckDependDOB
            // 
            this.CheckDependDOB.Location = new System.Drawing.Point(64, 52);
            this.CheckDependDOB.Name = "CheckDependDOB";
            this.CheckDependDOB.Size = new System.Drawing.Size(16, 16);
            this.CheckDependDOB.TabIndex = 8;
            this.CheckDependDOB.CheckedChanged += new System.EventHandler(this.CheckDependDOB_CheckedChanged);
            // 
            // DateDependDOB
            // 
            this.DateDependDOB.AllowNull = false;
            this.DateDependDOB.CustomFormat = "MM/dd/yyyy";
            this.DateDependDOB.Location = new System.Drawing.Point(84, 48);
            this.DateDependDOB.MaxDate = new System.DateTime(2007, 5, 4, 0, 0, 0, 0);
            this.DateDependDOB.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.DateDependDOB.Name = "DateDependDOB";
            this.DateDependDOB.NullValue = false;
            this.DateDependDOB.Size = new System.Drawing.Size(88, 21);
            this.DateDependDOB.TabIndex = 9;
            this.DateDependDOB.TabStop = false;
            this.DateDependDOB.Value = new System.DateTime(2004, 1, 1, 0, 0, 0, 0);
            this.DateDependDOB.Leave += new System.EventHandler(this.DateDependDOB_Leave);
            // 
            // LabelDependDOB
            // 
            this.LabelDependDOB.Location = new System.Drawing.Point(8, 52);
            this.LabelDependDOB.Name = "LabelDependDOB";
            this.LabelDependDOB.Size = new System.Drawing.Size(52, 16);
            this.LabelDependDOB.TabIndex = 7;
            this.LabelDependDOB.Text = "Birthdate";
            // 
            // TextDependNameLast
            // 
            this.TextDependNameLast.Location = new System.Drawing.Point(288, 24);
            this.TextDependNameLast.Name = "TextDependNameLast";
            this.TextDependNameLast.Size = new System.Drawing.Size(108, 20);
            this.TextDependNameLast.TabIndex = 6;
            this.TextDependNameLast.Text = "";
            // 
            // TextDependNameMiddle
            // 
            this.TextDependNameMiddle.Location = new System.Drawing.Point(176, 24);
            this.TextDependNameMiddle.Name = "TextDependNameMiddle";
            this.TextDependNameMiddle.Size = new System.Drawing.Size(108, 20);
            this.TextDependNameMiddle.TabIndex = 4;
            this.TextDependNameMiddle.Text = "";
            // 
            // TextDependNameFirst
            // 
            this.TextDependNameFirst.Location = new System.Drawing.Point(64, 24);
            this.TextDependNameFirst.Name = "TextDependNameFirst";
            this.TextDependNameFirst.Size = new System.Drawing.Size(108, 20);
            this.TextDependNameFirst.TabIndex = 2;
            this.TextDependNameFirst.Text = "";
            // 
            // LabelDependName
            // 
            this.LabelDependName.Location = new System.Drawing.Point(8, 28);
            this.LabelDependName.Name = "LabelDependName";
            this.LabelDependName.Size = new System.Drawing.Size(52, 16);
            this.LabelDependName.TabIndex = 0;
            this.LabelDependName.Text = "Name";
            // 
            // LabelDependNameLast
            // 
            this.LabelDependNameLast.Location = new System.Drawing.Point(292, 8);
            this.LabelDependNameLast.Name = "LabelDependNameLast";
            this.LabelDependNameLast.Size = new System.Drawing.Size(44, 16);
            this.LabelDependNameLast.TabIndex = 5;
            this.LabelDependNameLast.Text = "Last";
            // 
            // LabelDependNameMiddle
            // 
            this.LabelDependNameMiddle.Location = new System.Drawing.Point(180, 8);
            this.LabelDependNameMiddle.Name = "LabelDependNameMiddle";
            this.LabelDependNameMiddle.Size = new System.Drawing.Size(44, 16);
            this.LabelDependNameMiddle.TabIndex = 3;
            this.LabelDependNameMiddle.Text = "Middle";
            // 
            // LabelDependNameFirst
            // 
            this.LabelDependNameFirst.Location = new System.Drawing.Point(68, 8);
            this.LabelDependNameFirst.Name = "LabelDependNameFirst";
            this.LabelDependNameFirst.Size = new System.Drawing.Size(44, 16);
            this.LabelDependNameFirst.TabIndex = 1;
            this.LabelDependNameFirst.Text = "First";
            // 
            // PushCancel
            // 
            this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PushCancel.Location = new System.Drawing.Point(208, 116);
            this.PushCancel.Name = "PushCancel";
            this.PushCancel.Size = new System.Drawing.Size(64, 24);
            this.PushCancel.TabIndex = 16;
            this.PushCancel.Text = "Cancel";
            // 
            // PushOK
            // 
            this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.PushOK.Location = new System.Drawing.Point(136, 116);
            this.PushOK.Name = "PushOK";
            this.PushOK.Size = new System.Drawing.Size(64, 24);
            this.PushOK.TabIndex = 15;
            this.PushOK.Text = "OK";
            // 
            // PushHelp
            // 
            this.PushHelp.Location = new System.Drawing.Point(332, 116);
            this.PushHelp.Name = "PushHelp";
            this.PushHelp.Size = new System.Drawing.Size(64, 24);
            this.PushHelp.TabIndex = 17;
            this.PushHelp.Text = "Help";
            this.PushHelp.Click += new System.EventHandler(this.PushHelp_Click);
            // 
            // FormDepend
            // 
            this.AcceptButton = this.PushOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.PushCancel;
            this.ClientSize = new System.Drawing.Size(402, 144);
            this.ControlBox = false;
            this.Controls.Add(this.PushHelp);
            this.Controls.Add(this.PushCancel);
            this.Controls.Add(this.PushOK);
            this.Controls.Add(this.RadioDependSexFemale);
            this.Controls.Add(this.RadioDependSexMale);
            this.Controls.Add(this.LabelDependSex);
            this.Controls.Add(this.TextDependAge);
            this.Controls.Add(this.LabelDependAge);
            this.Controls.Add(this.CheckDependDOB);
            this.Controls.Add(this.DateDependDOB);
            this.Controls.Add(this.LabelDependDOB);
            this.Controls.Add(this.TextDependNameLast);
            this.Controls.Add(this.TextDependNameMiddle);
            this.Controls.Add(this.TextDependNameFirst);
            this.Controls.Add(this.LabelDependName);
            this.Controls.Add(this.LabelDependNameLast);
            this.Controls.Add(this.LabelDependNameMiddle);
            this.Controls.Add(this.LabelDependNameFirst);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDepend";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Dependent";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormDepend_Closing);
            this.Load += new System.EventHandler(this.FormDepend_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void FormDepend_Load(object sender, System.EventArgs e)
		{
			// The form is sized by GrowRate before the saved layout is applied; FileLoad runs
			// before FormLoad, mirroring the FormSave then FileSave order on close.
			this.TheSizer.Update(this.GrowRate);
			this.TheSizer.FormSize(this.GrowRate);
			this.Init.FileLoad(this.IName);
			this.Init.FormLoad(this);
		}

		/// <summary>
		/// Cancel closes with no name check. OK with first, middle and last all blank after
		/// trimming is refused, and focus goes back to the first name.
		/// </summary>
		private void FormDepend_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				// test for error
				if ((this.TextDependNameFirst.Text.Trim().Length == 0) &&
					(this.TextDependNameMiddle.Text.Trim().Length == 0) &&
					(this.TextDependNameLast.Text.Trim().Length == 0))
				{
					MessageBox.Show(this, "Enter the name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// Focus goes to the first box so the user can type a name at once; setting
					// Cancel keeps the dialog open.
					this.TextDependNameFirst.Focus();
					e.Cancel = true;
				}
			}

			// Layout is saved on every close that goes ahead, Cancel included, and never on a
			// refused OK.
			if (!e.Cancel)
			{
				this.Init.FormSave(this);
				this.Init.FileSave(this.IName);
			}
		}

		private void PushHelp_Click(object sender, System.EventArgs e)
		{
			if (this.ShowHelpFile != null)
			{
				// The topic string passed to the callback selects this dialog's help page.
				this.ShowHelpFile("Dependent");
			}
		}

		/// <summary>
		/// Each toggle swaps which input is live and, when turning the date on, refreshes the age.
		/// </summary>
		private void CheckDependDOB_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ResolveDOB();
		}

		private void DateDependDOB_Leave(object sender, System.EventArgs e)
		{
			// Recomputes the age each time focus leaves the date box, so the age box follows edits
			// while the birthdate is in use.
			this.ResolveAge();
		}

		/// <summary>
		/// The box is rewritten as SetInteger formats what GetInt32 read, so later reads see the
		/// value shown.
		/// </summary>
		private void TextDependAge_Leave(object sender, System.EventArgs e)
		{
			int age = Library.TextForm.GetInt32(this.TextDependAge.Text);
			this.TextDependAge.Text = Library.TextForm.SetInteger(age);
		}

		private void ResolveDOB()
		{
			if (this.CheckDependDOB.Checked)
			{
				// use DOB
				this.TextDependAge.Enabled = false;
				this.DateDependDOB.Enabled = true;
				// Restores the visible date format, undoing the blank format set when the box was
				// unchecked.
				this.DateDependDOB.CustomFormat = "MM/dd/yyyy";

				// resolve age
				this.ResolveAge();
			}
			else
			{
				// use age
				this.DateDependDOB.CustomFormat = "          ";
				this.DateDependDOB.Enabled = false;
				this.TextDependAge.Enabled = true;
			}
		}

		/// <summary>
		/// Age is taken from the birthdate as of today.
		/// </summary>
		private void ResolveAge()
		{
			DateTime today = DateTime.Today;
			DateTime birth = this.DateDependDOB.Value;
			// The result is formatted back into the age box, so the age shown and the age Data
			// reads are the same.
			int age = Library.PersonAge.CalcAgeLast(birth, today);
			this.TextDependAge.Text = Library.TextForm.SetInteger(age);
		}

	} // class
} // namespace
