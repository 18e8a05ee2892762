using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace Library
{
	// The case store of a product. The defaults and the saved cases are plain files (FileStore) in
	// the common folder of the gate and build: the defaults in "Default.xml" there, each case in
	// FileDir under its own name. Backup and Restore copy the cases into and out of a zip file.
	public class MyStore
	{
		public string TheGate;
		public string TheBuild;
		public string FileDir;
		// Picker columns, each "Caption,Tag/Key": the heading and the value's packet tag and key.
		public ArrayList Columns;

		private string DefName;
		private string StorePath;

		public MyStore()
		{
			TheGate = "";
			TheBuild = "";
			FileDir = "";
			Columns = new ArrayList();
			DefName = "";
			StorePath = "";
		}

		private string Folder()
		{
			string folder = WorkPath.FolderBuild(WorkPathType.Common, TheGate, TheBuild);
			Directory.CreateDirectory(folder);
			return folder;
		}

		// Prepares the defaults store.
		public void MakeDef()
		{
			DefName = Folder() + "Default" + FileStore.Extension;
		}

		// Prepares the full store: the folder of the saved cases.
		public void Make()
		{
			StorePath = Path.Combine(Folder(), FileDir) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(StorePath);
		}

		public ArrayList LoadDef()
		{
			if (DefName.Length == 0 || !File.Exists(DefName))
				return new ArrayList();
			return FileStore.Read(DefName);
		}

		public void SaveDef(ArrayList data)
		{
			FileStore.Write(DefName, data);
		}

		public ArrayList Load(string name)
		{
			return FileStore.Read(StorePath + name + FileStore.Extension);
		}

		public void Save(ArrayList data, string name)
		{
			FileStore.Write(StorePath + name + FileStore.Extension, data);
		}

		private string[] CaseFiles()
		{
			string[] files = Directory.GetFiles(StorePath, "*" + FileStore.Extension);
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			return files;
		}

		// The case picker: lists the saved cases by the Columns and gives the chosen case's name,
		// "" when none is chosen.
		public string Select(Form parent, InitFile init, float grow)
		{
			FormPick form = new FormPick(grow, Columns);
			form.Init.Parent = init;
			foreach (string file in CaseFiles())
			{
				ArrayList data = FileStore.Read(file);
				string[] cells = new string[Columns.Count];
				for (int i = 0; i < Columns.Count; i++)
				{
					string[] spec = Columns[i].ToString().Split(',', '/');
					cells[i] = "";
					foreach (object item in data)
					{
						Packet p = item as Packet;
						if (p != null && p.Tag != null && string.Compare(p.Tag.ToString().Trim(), spec[1].Trim(), true) == 0)
							cells[i] = p.GetString(spec[2].Trim());
					}
				}
				form.Add(Path.GetFileNameWithoutExtension(file), cells);
			}
			string result = "";
			if (form.ShowDialog(parent) == DialogResult.OK)
				result = form.Selected;
			form.Dispose();
			return result;
		}

		// Asks for the backup zip file, starting from the last one used, and keeps the answer.
		private static bool AskBackupFile(FileDialog dlg, string title, Form parent, InitFile init)
		{
			dlg.Title = title;
			dlg.Filter = "Backup Files (*.ZIP)|*.ZIP";
			dlg.FileName = init.GetString("StoreBackup");
			dlg.RestoreDirectory = true;
			if (dlg.ShowDialog(parent) != DialogResult.OK)
				return false;
			init.TokenSet("StoreBackup", dlg.FileName);
			return true;
		}

		// Copies every saved case into one zip file the user names.
		public void Backup(Form parent, InitFile init, float grow)
		{
			FileDialog dlg = new SaveFileDialog();
			if (AskBackupFile(dlg, "Backup", parent, init))
			{
				try
				{
					string[] files = CaseFiles();
					using (FileStream zip_file = new FileStream(dlg.FileName, FileMode.Create))
					using (ZipArchive zip = new ZipArchive(zip_file, ZipArchiveMode.Create))
					{
						foreach (string file in files)
						{
							using (Stream entry = zip.CreateEntry(Path.GetFileName(file)).Open())
							{
								byte[] bytes = File.ReadAllBytes(file);
								entry.Write(bytes, 0, bytes.Length);
							}
						}
					}
					MessageBox.Show(parent, files.Length + " cases saved in " + dlg.FileName, "Backup", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (Exception e)
				{
					MessageBox.Show(parent, e.Message, "Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		// Copies the cases of a backup zip file into the store; a case of the same name is replaced.
		public void Restore(Form parent, InitFile init, float grow)
		{
			FileDialog dlg = new OpenFileDialog();
			if (AskBackupFile(dlg, "Restore", parent, init))
			{
				try
				{
					int count = 0;
					using (ZipArchive zip = new ZipArchive(new FileStream(dlg.FileName, FileMode.Open, FileAccess.Read), ZipArchiveMode.Read))
					{
						foreach (ZipArchiveEntry entry in zip.Entries)
						{
							// Only the file name counts: an entry never lands outside the store.
							string name = FileStore.Filter(Path.GetFileName(entry.FullName));
							if (!name.EndsWith(FileStore.Extension, StringComparison.OrdinalIgnoreCase))
								continue;
							using (Stream from = entry.Open())
							using (FileStream to = new FileStream(StorePath + name, FileMode.Create))
							{
								from.CopyTo(to);
							}
							count++;
						}
					}
					MessageBox.Show(parent, count + " cases restored from " + dlg.FileName, "Restore", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (Exception e)
				{
					MessageBox.Show(parent, e.Message, "Restore Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		// The picker window of Select: one row per case, OK, Cancel; a double click is OK.
		private class FormPick : Form
		{
			public InitFile Init;
			private ListView ListCase;
			private Button PushOK;
			private Button PushCancel;
			private string IName;

			public FormPick(float grow, ArrayList columns)
			{
				IName = "MyStore.Init";
				Init = new InitFile();
				Text = "Open";
				ShowInTaskbar = false;
				MinimizeBox = false;
				MaximizeBox = false;
				StartPosition = FormStartPosition.Manual;
				Font = new Font(Font.FontFamily, Font.Size * grow);
				Size = new Size((int)(480 * grow), (int)(320 * grow));
				MinimumSize = new Size((int)(320 * grow), (int)(200 * grow));

				ListCase = new ListView();
				ListCase.Name = "ListCase";
				ListCase.View = View.Details;
				ListCase.FullRowSelect = true;
				ListCase.MultiSelect = false;
				ListCase.HideSelection = false;
				ListCase.Dock = DockStyle.Fill;
				foreach (object column in columns)
					ListCase.Columns.Add(column.ToString().Split(',')[0], (int)(200 * grow));
				ListCase.DoubleClick += new EventHandler(ListCase_DoubleClick);

				PushOK = new Button();
				PushOK.Text = "OK";
				PushOK.DialogResult = DialogResult.OK;
				PushCancel = new Button();
				PushCancel.Text = "Cancel";
				PushCancel.DialogResult = DialogResult.Cancel;
				FlowLayoutPanel panel = new FlowLayoutPanel();
				panel.FlowDirection = FlowDirection.RightToLeft;
				panel.Dock = DockStyle.Bottom;
				panel.AutoSize = true;
				panel.Controls.Add(PushCancel);
				panel.Controls.Add(PushOK);

				Controls.Add(ListCase);
				Controls.Add(panel);
				AcceptButton = PushOK;
				CancelButton = PushCancel;
				Load += new EventHandler(FormPick_Load);
				Closing += new System.ComponentModel.CancelEventHandler(FormPick_Closing);
			}

			public void Add(string name, string[] cells)
			{
				ListViewItem item = new ListViewItem(cells);
				item.Tag = name;
				ListCase.Items.Add(item);
			}

			public string Selected
			{
				get { return ListCase.SelectedItems.Count == 0 ? "" : (string)ListCase.SelectedItems[0].Tag; }
			}

			private void FormPick_Load(object sender, EventArgs e)
			{
				Init.FileLoad(IName);
				Init.FormLoad(this);
			}

			private void FormPick_Closing(object sender, System.ComponentModel.CancelEventArgs e)
			{
				if (DialogResult == DialogResult.OK && ListCase.SelectedItems.Count == 0)
				{
					MessageBox.Show(this, "Select a case.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					ListCase.Focus();
					e.Cancel = true;
				}
				if (!e.Cancel)
				{
					Init.FormSave(this);
					Init.FileSave(IName);
				}
			}

			private void ListCase_DoubleClick(object sender, EventArgs e)
			{
				if (ListCase.SelectedItems.Count > 0)
					PushOK.PerformClick();
			}
		}
	}
}
