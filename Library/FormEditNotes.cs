/*
 * Fills the form with one multiline text box above a bottom button panel, and the caller reads
 * TextNotes afterwards. On Load the Sizer scales the form and its minimum by the grow rate, then
 * the saved placement is restored. Every close saves the placement.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// Free-text notes editor; the text is kept only when the dialog closes with OK.
	/// </summary>
	public class FormEditNotes : Form
	{
		public TextBox TextNotes;
		private Button PushOK;
		private Button PushCancel;
		private Panel PanelButtons;

		private string IName = "FormEditNotes.Init";
		private Sizer TheSizer;
		private float GrowRate;

		public InitFile Init;

		public FormEditNotes(float grow_rate)
		{
			InitializeComponent();
			Init = new InitFile();
			TheSizer = new Sizer(this);
			GrowRate = grow_rate;
		}

		private void InitializeComponent()
		{
			TextNotes = new TextBox();
			PushOK = new Button();
			PushCancel = new Button();
			PanelButtons = new Panel();
			SuspendLayout();
			TextNotes.Multiline = true;
			TextNotes.AcceptsReturn = true;
			TextNotes.AcceptsTab = true;
			TextNotes.ScrollBars = ScrollBars.Vertical;
			TextNotes.Dock = DockStyle.Fill;
			TextNotes.Name = "TextNotes";
			TextNotes.TabIndex = 0;
			PanelButtons.Dock = DockStyle.Bottom;
			PanelButtons.Height = 40;
			PanelButtons.Controls.Add(PushOK);
			PanelButtons.Controls.Add(PushCancel);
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
			CancelButton = PushCancel;
			ClientSize = new Size(400, 300);
			MinimumSize = new Size(200, 150);
			Controls.Add(TextNotes);
			Controls.Add(PanelButtons);
			Font = new Font("Microsoft Sans Serif", 8.25F);
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Name = "FormEditNotes";
			Text = "Notes";
			Load += new EventHandler(FormEditNotes_Load);
			Closing += new System.ComponentModel.CancelEventHandler(FormEditNotes_Closing);
			ResumeLayout(false);
		}

		private void FormEditNotes_Load(object sender, EventArgs e)
		{
			TheSizer.Update(GrowRate);
			TheSizer.FormMin(GrowRate);
			Init.FileLoad(IName);
			Init.FormLoad(this);
		}

		private void FormEditNotes_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Init.FormSave(this);
			Init.FileSave(IName);
		}
	}
}
