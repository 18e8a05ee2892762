using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// Settings as "Key=Value" lines (keys without regard to case; blank lines and lines starting
	/// with ';' are skipped; "\\", "\r" and "\n" in a value stand for a backslash, CR and LF).
	/// A bare file name is kept in the folder of the nearest parent that has one.
	/// </summary>
	public class InitFile
	{
		public InitFile Parent;
		private OrderedDictionary tokens;
		private string file_path;

		public InitFile()
		{
			Parent = null;
			tokens = new OrderedDictionary(StringComparer.OrdinalIgnoreCase);
			file_path = String.Empty;
		}

		public void FileText(string text)
		{
			tokens.Clear();
			string[] lines = text.Replace("\r\n", "\n").Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length == 0 || line[0] == ';')
				{
					continue;
				}
				int equal = line.IndexOf('=');
				if (equal <= 0)
				{
					throw new Exception("Invalid line " + (i + 1) + " \"" + line + "\".");
				}
				tokens[line.Substring(0, equal).Trim()] = Unescape(line.Substring(equal + 1).Trim());
			}
		}

		/// <summary>
		/// A missing file (or a bare name with no folder to resolve it) leaves the store empty.
		/// </summary>
		public void FileLoad(string name)
		{
			tokens.Clear();
			string path = Resolve(name);
			if (path.Length > 0)
			{
				file_path = path;
				if (File.Exists(path))
				{
					FileText(File.ReadAllText(path, Encoding.UTF8));
				}
			}
		}

		public void FileSave(string name)
		{
			string path = Resolve(name);
			if (path.Length > 0)
			{
				file_path = path;
				StringBuilder text = new StringBuilder();
				foreach (DictionaryEntry entry in tokens)
				{
					text.Append((string)entry.Key).Append('=').Append(Escape((string)entry.Value)).Append("\r\n");
				}
				File.WriteAllText(path, text.ToString(), Encoding.UTF8);
			}
		}

		public bool Exists(string key)
		{
			return tokens.Contains(key);
		}

		public string GetString(string key)
		{
			string value = (string)tokens[key];
			return value == null ? String.Empty : value;
		}

		public int GetInt32(string key)
		{
			int value;
			Int32.TryParse(GetString(key), out value);
			return value;
		}

		public bool GetBoolean(string key)
		{
			string value = GetString(key);
			return String.Compare(value, "True", true) == 0 || value == "1";
		}

		/// <summary>
		/// Returns the key, or throws when the store does not hold it.
		/// </summary>
		public string TokenAssert(string key)
		{
			if (!Exists(key))
			{
				throw new Exception("Missing token \"" + key + "\".");
			}
			return key;
		}

		public void TokenSet(string key, object value)
		{
			tokens[key] = value == null ? String.Empty : value.ToString();
		}

		public void TokenClear(string key)
		{
			tokens.Remove(key);
		}

		internal ICollection Keys
		{
			get
			{
				return tokens.Keys;
			}
		}

		/// <summary>
		/// Places the form where it was saved, or centres it when nothing was saved or the saved
		/// place is on no screen.
		/// </summary>
		public void FormLoad(Form form)
		{
			Rectangle place = new Rectangle(GetInt32("FormLeft"), GetInt32("FormTop"), GetInt32("FormWidth"), GetInt32("FormHeight"));
			if (Exists("FormWidth") && place.Width > 0 && place.Height > 0 && Screen.FromRectangle(place).WorkingArea.IntersectsWith(place))
			{
				form.Bounds = place;
				if (GetBoolean("FormMaximized"))
				{
					form.WindowState = FormWindowState.Maximized;
				}
			}
			else
			{
				Rectangle area = form.Owner != null && form.Owner.Visible ? form.Owner.Bounds : Screen.FromControl(form).WorkingArea;
				form.Location = new Point(area.Left + (area.Width - form.Width) / 2, area.Top + (area.Height - form.Height) / 2);
			}
		}

		public void FormSave(Form form)
		{
			Rectangle place = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
			TokenSet("FormLeft", place.Left);
			TokenSet("FormTop", place.Top);
			TokenSet("FormWidth", place.Width);
			TokenSet("FormHeight", place.Height);
			TokenSet("FormMaximized", form.WindowState == FormWindowState.Maximized);
		}

		// Full path of a file name, "" when a bare name has no folder to go to
		private string Resolve(string name)
		{
			if (Path.IsPathRooted(name) || Path.GetFileName(name) != name)
			{
				return name;
			}
			for (InitFile up = Parent; up != null; up = up.Parent)
			{
				if (up.file_path.Length > 0)
				{
					return Path.Combine(Path.GetDirectoryName(up.file_path), name);
				}
			}
			return String.Empty;
		}

		private static string Escape(string value)
		{
			return value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		private static string Unescape(string value)
		{
			if (value.IndexOf('\\') < 0)
			{
				return value;
			}
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				if (c == '\\' && i + 1 < value.Length)
				{
					char n = value[++i];
					c = n == 'r' ? '\r' : n == 'n' ? '\n' : n;
				}
				text.Append(c);
			}
			return text.ToString();
		}
	}
}
