using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
	/// <summary>
	/// A presentation file (.NETPresent), plain XML text:
	/// <code>
	/// &lt;Present Title="..."&gt;
	///   &lt;Module Name="TaxBracket" /&gt;              module run with "Setup" and "End"
	///   &lt;Page Title="..."&gt;
	///     &lt;Text&gt;Tax: $Tax2010&lt;/Text&gt;            $Name = DataBank value, $$ = "$"
	///     &lt;Image Key="Graph2010" /&gt;             image bytes from the DataBank
	///     &lt;Image File="Picture.png" /&gt;          image file beside the presentation
	///   &lt;/Page&gt;
	/// &lt;/Present&gt;
	/// </code>
	/// </summary>
	public class PreShow
	{
		public string FilePath = "";
		public string Title = "";
		public ArrayList Modules = new ArrayList();
		public ArrayList Pages = new ArrayList();

		/// <summary>
		/// Loads the presentation; a missing file throws.
		/// </summary>
		public void FileIn(string path)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			FilePath = path;
			Title = doc.DocumentElement.GetAttribute("Title");
			Modules.Clear();
			Pages.Clear();
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				if (node.Name == "Module")
					Modules.Add(((XmlElement)node).GetAttribute("Name"));
				else if (node.Name == "Page")
					Pages.Add(node);
			}
		}

		/// <summary>
		/// The title of a presentation file, shown where it is offered.
		/// </summary>
		public static string GetTitle(string path)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			return doc.DocumentElement.GetAttribute("Title");
		}

		/// <summary>
		/// The text with each $Name replaced by the bank's value and $$ by one "$"; runs of
		/// blanks and line breaks count as one blank.
		/// </summary>
		public static string Fill(string text, Packet bank)
		{
			text = Regex.Replace(text, @"\s+", " ").Trim();
			return Regex.Replace(text, @"\$(\$|\w+)", delegate(Match m)
			{
				string key = m.Groups[1].Value;
				return (key == "$") ? "$" : bank.GetString(key);
			});
		}
	}

	/// <summary>
	/// Presentation player: runs TheShow's modules over DataBank and shows its pages one at a
	/// time, modally.
	/// </summary>
	public class FormShow : Form
	{
		private Label LabelTitle;
		private Panel PanelPage;
		private Label LabelPage;
		private Button PushBack;
		private Button PushNext;
		private Button PushOK;
		private Button PushCancel;

		public PreShow TheShow = new PreShow();
		public Packet DataBank = new Packet();
		public InitFile Init = new InitFile();
		private string r_path = "";
		private ArrayList modules = new ArrayList();
		private int page = 0;

		public FormShow()
		{
			LabelTitle = new Label();
			PanelPage = new Panel();
			LabelPage = new Label();
			PushBack = new Button();
			PushNext = new Button();
			PushOK = new Button();
			PushCancel = new Button();
			LabelTitle.Name = "LabelTitle";
			LabelTitle.Location = new Point(8, 8);
			LabelTitle.Size = new Size(584, 28);
			LabelTitle.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
			PanelPage.Name = "PanelPage";
			PanelPage.Location = new Point(8, 40);
			PanelPage.Size = new Size(584, 392);
			PanelPage.AutoScroll = true;
			PanelPage.BorderStyle = BorderStyle.Fixed3D;
			PanelPage.BackColor = Color.White;
			LabelPage.Name = "LabelPage";
			LabelPage.Location = new Point(8, 444);
			LabelPage.Size = new Size(112, 24);
			LabelPage.TextAlign = ContentAlignment.MiddleLeft;
			PushBack.Name = "PushBack";
			PushBack.Text = "< Back";
			PushBack.Location = new Point(192, 444);
			PushBack.Size = new Size(75, 24);
			PushBack.Click += new EventHandler(PushBack_Click);
			PushNext.Name = "PushNext";
			PushNext.Text = "Next >";
			PushNext.Location = new Point(272, 444);
			PushNext.Size = new Size(75, 24);
			PushNext.Click += new EventHandler(PushNext_Click);
			PushOK.Name = "PushOK";
			PushOK.Text = "OK";
			PushOK.Location = new Point(436, 444);
			PushOK.Size = new Size(75, 24);
			PushOK.DialogResult = DialogResult.OK;
			PushCancel.Name = "PushCancel";
			PushCancel.Text = "Cancel";
			PushCancel.Location = new Point(516, 444);
			PushCancel.Size = new Size(75, 24);
			PushCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = PushOK;
			CancelButton = PushCancel;
			ClientSize = new Size(600, 476);
			Controls.Add(LabelTitle);
			Controls.Add(PanelPage);
			Controls.Add(LabelPage);
			Controls.Add(PushBack);
			Controls.Add(PushNext);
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

		/// <summary>
		/// Runs each module of the show with "Setup", then shows the first page.
		/// </summary>
		public DialogResult DoShow(Form owner)
		{
			modules.Clear();
			foreach (string name in TheShow.Modules)
			{
				External module = LoadModule(name);
				module.DoModule(DataBank, "Setup");
				modules.Add(module);
			}
			Text = TheShow.Title;
			ShowPage(0);
			return (owner == null) ? ShowDialog() : ShowDialog(owner);
		}

		/// <summary>
		/// Produces the show's output after OK: each module's "End" on the bank.
		/// </summary>
		public void Output(Form owner, InitFile init, float factor)
		{
			foreach (External module in modules)
			{
				module.DoModule(DataBank, "End");
			}
		}

		/// <summary>
		/// A module of the show: RPath + name + ".dll", class name.name.
		/// </summary>
		private External LoadModule(string name)
		{
			return (External)Module.Load(RPath, name);
		}

		private void ShowPage(int index)
		{
			int count = TheShow.Pages.Count;
			page = Math.Max(0, Math.Min(index, count - 1));
			PanelPage.Controls.Clear();
			LabelTitle.Text = TheShow.Title;
			LabelPage.Text = string.Empty;
			PushBack.Enabled = (page > 0);
			PushNext.Enabled = (page < count - 1);
			if (count == 0)
				return;
			XmlElement xpage = (XmlElement)TheShow.Pages[page];
			if (xpage.GetAttribute("Title").Length > 0)
				LabelTitle.Text = PreShow.Fill(xpage.GetAttribute("Title"), DataBank);
			LabelPage.Text = "Page " + (page + 1) + " of " + count;
			int width = PanelPage.ClientSize.Width - 32;
			int y = 8;
			foreach (XmlNode node in xpage.ChildNodes)
			{
				Control item = null;
				if (node.Name == "Text")
				{
					Label text = new Label();
					text.Text = PreShow.Fill(node.InnerText, DataBank);
					text.Size = new Size(width, TextRenderer.MeasureText(text.Text, text.Font, new Size(width, 0), TextFormatFlags.WordBreak).Height);
					item = text;
				}
				else if (node.Name == "Image")
				{
					item = PageImage((XmlElement)node, width);
				}
				if (item != null)
				{
					item.Location = new Point(8, y);
					PanelPage.Controls.Add(item);
					y += item.Height + 12;
				}
			}
		}

		/// <summary>
		/// The picture of an Image item, no wider than the page; a missing image leaves a blank
		/// placeholder.
		/// </summary>
		private PictureBox PageImage(XmlElement node, int width)
		{
			PictureBox box = new PictureBox();
			box.SizeMode = PictureBoxSizeMode.Zoom;
			box.Size = new Size(width, width * 3 / 4);
			Image image = null;
			if (node.HasAttribute("Key"))
			{
				byte[] bytes = DataBank.GetFile(node.GetAttribute("Key"));
				if (bytes.Length > 0)
					image = Image.FromStream(new MemoryStream(bytes));
			}
			else if (node.HasAttribute("File"))
			{
				string file = Path.Combine(Path.GetDirectoryName(TheShow.FilePath), node.GetAttribute("File"));
				if (File.Exists(file))
					image = Image.FromFile(file);
			}
			if (image != null)
			{
				box.Image = image;
				if (image.Width < width)
					box.Size = image.Size;
				else
					box.Size = new Size(width, width * image.Height / image.Width);
			}
			else
			{
				box.BorderStyle = BorderStyle.FixedSingle;
			}
			return box;
		}

		private void PushBack_Click(object sender, EventArgs e)
		{
			ShowPage(page - 1);
		}

		private void PushNext_Click(object sender, EventArgs e)
		{
			ShowPage(page + 1);
		}
	}
}
