/*
 * Builds the registration dialog row by row in code: the activation code box first, then one input
 * per name in rec.Fields. A field matching StateCode becomes a drop-down filled from states; every
 * other field becomes a text box. The inputs table maps each field name to its control, and on
 * closing that table is read back into Code and Entered. On Load the Sizer scales the form by the
 * grow rate before the saved placement is restored, and closing saves the placement again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// The registration form: the activation code and the agent fields the registration fills.
	/// Activate closes with OK, Trial (while trial days are left) with Ignore, Cancel with Cancel.
	/// </summary>
	public class FormCredential : Form
	{
		public InitFile Init;
		// Filled on close
		public string Code;
		public Hashtable Entered;
		private string IName;
		private float GrowRate;
		private Sizer TheSizer;
		private TextBox TextCode;
		/// <summary>
		/// Keyed by the field names exactly as they appear in rec.Fields, so Entered uses the same
		/// keys.
		/// </summary>
		private Hashtable inputs;

		public FormCredential(CredRecord rec, StateList states, int days_left, float grow_rate)
		{
			IName = "FormCredential.Init";
			Init = new InitFile();
			GrowRate = grow_rate;
			Code = String.Empty;
			Entered = new Hashtable();
			inputs = new Hashtable();
			Text = "Registration";
			Name = "FormCredential";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;

			Label intro = new Label();
			intro.Bounds = new Rectangle(8, 8, 344, 44);
			intro.Text = "Enter the activation code you received with your order and your details as they are to appear on proposals.";
			if (days_left > 0)
			{
				intro.Text += " " + days_left + " day(s) of the trial are left.";
			}
			Controls.Add(intro);
			// y is the top of the next row, and AddRow moves it down 26. For example, with two
			// fields the code row sits at 56, the fields at 82 and 108, and y ends at 134. The
			// buttons go at 142 and the client height is 174.
			int y = 56;
			TextCode = new TextBox();
			TextCode.Name = "TextCode";
			AddRow("Activation Code:", TextCode, ref y);
			foreach (string field in rec.Fields)
			{
				Control input;
				// The match ignores case, so "statecode" also gets a drop-down.
				if (String.Compare(field, "StateCode", true) == 0)
				{
					ComboBox drop = new ComboBox();
					drop.DropDownStyle = ComboBoxStyle.DropDownList;
					if (states != null)
					{
						states.DropFill(drop);
					}
					input = drop;
				}
				else
				{
					input = new TextBox();
				}
				input.Name = "Text" + field;
				inputs[field] = input;
				AddRow(Caption(field) + ":", input, ref y);
			}
			y += 8;
			AddPush("PushActivate", "Activate", DialogResult.OK, 120, y);
			if (days_left > 0)
			{
				// This button appears only while trial days remain. The buttons are 72 wide and
				// sit at x 120, 200 and 280.
				AddPush("PushTrial", "Trial", DialogResult.Ignore, 200, y);
			}
			AddPush("PushCancel", "Cancel", DialogResult.Cancel, 280, y);
			ClientSize = new Size(360, y + 32);
			TheSizer = new Sizer(this);
			Load += new EventHandler(FormCredential_Load);
			Closing += new CancelEventHandler(FormCredential_Closing);
		}

		private void AddRow(string caption, Control input, ref int y)
		{
			Label label = new Label();
			label.Text = caption;
			label.Bounds = new Rectangle(8, y + 3, 104, 20);
			input.Bounds = new Rectangle(120, y, 232, 20);
			Controls.Add(label);
			Controls.Add(input);
			y += 26;
		}

		private void AddPush(string name, string text, DialogResult result, int x, int y)
		{
			Button push = new Button();
			push.Name = name;
			push.Text = text;
			push.DialogResult = result;
			push.Bounds = new Rectangle(x, y, 72, 24);
			Controls.Add(push);
			// Enter triggers Activate and Esc triggers Cancel.
			if (result == DialogResult.OK)
			{
				AcceptButton = push;
			}
			if (result == DialogResult.Cancel)
			{
				CancelButton = push;
			}
		}

		private static string Caption(string field)
		{
			switch (field.ToUpper())
			{
				case "NAMEFIRST":
					return "First Name";
				case "NAMEMIDDLE":
					return "Middle Name";
				case "NAMELAST":
					return "Last Name";
				case "STATECODE":
					return "State";
				case "EMAIL":
					return "E-Mail";
			}
			// A field with no caption here is shown under its own name.
			return field;
		}

		private void FormCredential_Load(object sender, EventArgs e)
		{
			TheSizer.Update(GrowRate);
			TheSizer.FormSize(GrowRate);
			Init.FileLoad(IName);
			Init.FormLoad(this);
		}

		private void FormCredential_Closing(object sender, CancelEventArgs e)
		{
			// An activation needs a code
			if (DialogResult == DialogResult.OK && TextCode.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, "Enter the activation code.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				TextCode.Focus();
				e.Cancel = true;
				return;
			}
			// Every close that gets past the check fills Code and Entered, including Trial and
			// Cancel.
			Code = TextCode.Text.Trim();
			foreach (DictionaryEntry entry in inputs)
			{
				Control input = (Control)entry.Value;
				StateItem state = input is ComboBox ? (StateItem)((ComboBox)input).SelectedItem : null;
				// A drop-down gives the selected StateItem's StateCode, or an empty string when
				// nothing is chosen. A text box gives its trimmed text.
				Entered[entry.Key] = state != null ? state.StateCode : input is ComboBox ? String.Empty : input.Text.Trim();
			}
			Init.FormSave(this);
			Init.FileSave(IName);
		}
	}
}
