using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// A presentation file (.NETPresent) as loaded for FormShow.
	/// </summary>
	public class PreShow
	{
		public string FilePath = "";
		public string Title = "";

		/// <summary>
		/// Loads the presentation; a missing file throws.
		/// </summary>
		public void FileIn(string path)
		{
			if (!File.Exists(path)) throw new FileNotFoundException("Cannot find file " + path, path);
			FilePath = path;
			Title = GetTitle(path);
		}

		/// <summary>
		/// The title of a presentation file, shown where it is offered.
		/// </summary>
		public static string GetTitle(string path)
		{
			return Path.GetFileNameWithoutExtension(path);
		}
	}

	/// <summary>
	/// Presentation player: runs TheShow modally over DataBank.
	/// </summary>
	public class FormShow : Form
	{
		private Label LabelTitle;
		private Button PushOK;
		private Button PushCancel;

		public PreShow TheShow = new PreShow();
		public Packet DataBank = new Packet();
		public InitFile Init = new InitFile();
		private string r_path = "";

		public FormShow()
		{
			LabelTitle = new Label();
			PushOK = new Button();
			PushCancel = new Button();
			LabelTitle.Location = new Point(8, 8);
			LabelTitle.Size = new Size(304, 48);
			LabelTitle.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
			PushOK.Text = "OK";
			PushOK.Location = new Point(156, 64);
			PushOK.Size = new Size(75, 24);
			PushOK.DialogResult = DialogResult.OK;
			PushCancel.Text = "Cancel";
			PushCancel.Location = new Point(236, 64);
			PushCancel.Size = new Size(75, 24);
			PushCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = PushOK;
			CancelButton = PushCancel;
			ClientSize = new Size(320, 96);
			Controls.Add(LabelTitle);
			Controls.Add(PushOK);
			Controls.Add(PushCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "FormShow";
		}

		public string RPath
		{
			get { return r_path; }
			set { r_path = value; }
		}

		public DialogResult DoShow()
		{
			return DoShow(null);
		}

		public DialogResult DoShow(Form owner)
		{
			Text = TheShow.Title;
			LabelTitle.Text = TheShow.Title;
			return (owner == null) ? ShowDialog() : ShowDialog(owner);
		}

		/// <summary>
		/// Produces the show's output after OK.
		/// </summary>
		public void Output(Form owner, InitFile init, float factor)
		{
		}
	}
}
