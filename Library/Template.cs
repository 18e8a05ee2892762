namespace Library
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;

	/// <summary>
	/// The header comments of a template: {\*\comment Key=Value} groups.
	/// </summary>
	public class TemplateInfo
	{
		private Packet comments = new Packet();

		public Packet Comments
		{
			get { return comments; }
		}
	}

	/// <summary>
	/// An RTF template filled in steps, then laid out on a Canvas.
	/// - DoRef: each $#ref(file|member) becomes the path of that resource member, extracted to a
	///   temporary file.
	/// - DoTable: the block "TableStart name ... EntryStart entry EntryStop ... TableStop" becomes
	///   its heading, the entry once for each row given to TableEntry, and its footing. Rows are
	///   items joined by '~'; in the entry ItemNumber followed by n stands for item n (from 1),
	///   ItemNumber with 0 for the row's number. An empty row leaves every item blank.
	/// - DoLogic: "$#if name ... $#else ... $#endif" keeps the first part when name was given to
	///   SubToken, the second part when not; the blocks nest.
	/// - DoSub: each "$Name" becomes the value of the longest token given to SubToken that starts
	///   there; one that no token matches vanishes. Values go in as they are, RTF included; a line
	///   break in a value becomes \line.
	/// - ToCanvas reads the plain RTF the templates use: fonts, colours, \b \i \ul \fs \cf, \ql
	///   \qc \qr, \li \ri \fi \sb \sa \keep, \tx with \tqc \tqr, \tab, \line, \par, \page, \sect with \pgwsxn
	///   \pghsxn, \paperw \paperh, the margins, \'hh and the escaped \\ \{ \}.
	/// </summary>
	public class Template
	{
		private string text = string.Empty;
		private Hashtable tokens = new Hashtable();
		private ArrayList rows = new ArrayList();

		public string TableStart { get; set; }
		public string TableStop { get; set; }
		public string EntryStart { get; set; }
		public string EntryStop { get; set; }
		public char ItemNumber { get; set; }

		public Template()
		{
			TableStart = "$#table";
			TableStop = "$#endtable";
			EntryStart = "$#entry";
			EntryStop = "$#endentry";
			ItemNumber = '~';
		}

		public TemplateInfo FileRead(string path)
		{
			text = File.ReadAllText(path);
			TemplateInfo info = new TemplateInfo();
			foreach (Match m in Regex.Matches(text, @"{\\\*\\comment ([^=}]*)=([^}]*)}"))
				info.Comments[m.Groups[1].Value.Trim()] = m.Groups[2].Value.Trim();
			return info;
		}

		public void DoRef(ArrayList temp_files, string rpath)
		{
			ResLoad load = new ResLoad();
			int at;
			while ((at = text.IndexOf("$#ref(", StringComparison.Ordinal)) >= 0)
			{
				int end = text.IndexOf(')', at);
				string file = Path.GetTempFileName();
				temp_files.Add(file);
				load.Extract(rpath + text.Substring(at + 6, end - at - 6), file);
				text = text.Substring(0, at) + CanvasEscape.Out(file).Replace("\\", "\\\\") + text.Substring(end + 1);
			}
		}

		public void SubToken(string token, string value)
		{
			tokens[token] = value;
		}

		public void TableClear()
		{
			rows.Clear();
		}

		public void TableEntry(string line)
		{
			rows.Add(line);
		}

		public void DoTable(string name)
		{
			string mark = TableStart + " " + name;
			int start = -1;
			do
				start = text.IndexOf(mark, start + 1, StringComparison.Ordinal);
			while (start >= 0 && start + mark.Length < text.Length && char.IsLetterOrDigit(text[start + mark.Length]));
			if (start < 0)
				return;
			int entry = text.IndexOf(EntryStart, start, StringComparison.Ordinal);
			int entry_end = text.IndexOf(EntryStop, entry, StringComparison.Ordinal);
			int stop = text.IndexOf(TableStop, entry_end, StringComparison.Ordinal);
			string body = text.Substring(entry + EntryStart.Length, entry_end - entry - EntryStart.Length);
			StringBuilder s = new StringBuilder();
			s.Append(text, 0, start);
			s.Append(text, start + mark.Length, entry - start - mark.Length);
			int n = 0;
			foreach (string row in rows)
			{
				if (row.Length > 0)
					n++;
				string[] items = row.Split('~');
				for (int i = 0; i < body.Length; i++)
				{
					if (body[i] == ItemNumber && i + 1 < body.Length && char.IsDigit(body[i + 1]))
					{
						int k = 0;
						while (i + 1 < body.Length && char.IsDigit(body[i + 1]))
							k = k * 10 + (body[++i] - '0');
						if (k == 0)
							s.Append(n);
						else if (k <= items.Length)
							s.Append(items[k - 1]);
					}
					else
						s.Append(body[i]);
				}
			}
			s.Append(text, entry_end + EntryStop.Length, stop - entry_end - EntryStop.Length);
			s.Append(text, stop + TableStop.Length, text.Length - stop - TableStop.Length);
			text = s.ToString();
		}

		public void DoLogic()
		{
			StringBuilder s = new StringBuilder();
			Stack outer = new Stack();
			bool on = true, test = true;
			int last = 0;
			foreach (Match m in Regex.Matches(text, @"\$#(if +([$\w]+)|else|endif) ?"))
			{
				if (on)
					s.Append(text, last, m.Index - last);
				last = m.Index + m.Length;
				switch (m.Groups[2].Success ? "if" : m.Groups[1].Value)
				{
				case "if":
					outer.Push(new bool[] { on, test });
					test = tokens.ContainsKey(m.Groups[2].Value);
					on = on && test;
					break;
				case "else":
					on = ((bool[])outer.Peek())[0] && !test;
					break;
				case "endif":
					bool[] o = (bool[])outer.Pop();
					on = o[0];
					test = o[1];
					break;
				}
			}
			s.Append(text, last, text.Length - last);
			text = s.ToString();
		}

		public void DoSub()
		{
			string[] keys = new string[tokens.Count];
			tokens.Keys.CopyTo(keys, 0);
			Array.Sort(keys, delegate(string a, string b) { return b.Length - a.Length; });
			StringBuilder s = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '$' && i + 1 < text.Length && char.IsLetter(text[i + 1]))
				{
					string key = null;
					foreach (string k in keys)
					{
						if (string.CompareOrdinal(text, i, k, 0, k.Length) == 0)
						{
							key = k;
							break;
						}
					}
					if (key != null)
					{
						s.Append(((string)tokens[key]).Replace("\r\n", "\\line "));
						i += key.Length - 1;
					}
					else
					{
						while (i + 1 < text.Length && (char.IsLetterOrDigit(text[i + 1]) || text[i + 1] == '_'))
							i++;
					}
				}
				else
					s.Append(text[i]);
			}
			text = s.ToString();
		}

		// The reader's character properties, kept for each group; Skip is a group that is not
		// text: 1 ignored, 2 the font table, 3 the colour table.
		private class State
		{
			public int Font, Size = 24, Color, Skip;
			public bool Bold, Italic, Under;

			public State Copy()
			{
				return (State)MemberwiseClone();
			}
		}

		public void ToCanvas(Canvas c)
		{
			Hashtable font_names = new Hashtable();
			ArrayList colors = new ArrayList();
			int red = 0, green = 0, blue = 0;
			StringBuilder run = new StringBuilder();
			Stack groups = new Stack();
			State st = new State();
			Size paper = new Size(12240, 15840);
			Size section = paper;
			int kind = 0;
			bool breaking = false;
			c.Paper = section;

			for (int i = 0; i < text.Length; i++)
			{
				char ch = text[i];
				string word = null;
				int num = 0;
				bool has_num = false;
				if (ch == '\\' && i + 1 < text.Length && text[i + 1] == '\'')
				{
					ch = (char)Convert.ToInt32(text.Substring(i + 2, 2), 16);
					i += 3;
				}
				else if (ch == '\\' && i + 1 < text.Length && char.IsLetter(text[i + 1]))
				{
					int from = ++i;
					while (i < text.Length && char.IsLetter(text[i]))
						i++;
					word = text.Substring(from, i - from);
					int sign = 1;
					if (i < text.Length && text[i] == '-')
					{
						sign = -1;
						i++;
					}
					while (i < text.Length && char.IsDigit(text[i]))
					{
						num = num * 10 + (text[i++] - '0');
						has_num = true;
					}
					num *= sign;
					// A space ends the control word and goes with it.
					if (i >= text.Length || text[i] != ' ')
						i--;
				}
				else if (ch == '\\' && i + 1 < text.Length)
				{
					ch = text[++i];
					if (ch == '*')
						st.Skip = 1;
					if (ch == '~')
						ch = '\u00a0';
					else if (ch != '\\' && ch != '{' && ch != '}')
						continue;
				}
				else if (ch == '{' || ch == '}')
				{
					Flush(c, run, st, font_names, colors);
					if (ch == '{')
					{
						groups.Push(st);
						st = st.Copy();
					}
					else if (groups.Count > 0)
						st = (State)groups.Pop();
					continue;
				}
				else if (ch == '\r' || ch == '\n')
					continue;

				if (word == null)
				{
					if (st.Skip == 0)
					{
						if (breaking)
							c.NewPage();
						breaking = false;
						run.Append(ch);
					}
					else if (st.Skip == 2 && ch == ';')
					{
						font_names[st.Font] = run.ToString().Trim();
						run.Length = 0;
					}
					else if (st.Skip == 2)
						run.Append(ch);
					else if (st.Skip == 3 && ch == ';')
					{
						colors.Add(Color.FromArgb(red, green, blue));
						red = green = blue = 0;
					}
					continue;
				}
				if (st.Skip == 1)
					continue;
				if (word != "tab" && word != "line")
					Flush(c, run, st, font_names, colors);
				switch (word)
				{
				case "fonttbl": st.Skip = 2; break;
				case "colortbl": st.Skip = 3; break;
				case "info": case "stylesheet": st.Skip = 1; break;
				case "red": red = num; break;
				case "green": green = num; break;
				case "blue": blue = num; break;
				case "f": st.Font = num; break;
				case "fs": st.Size = num; break;
				case "b": st.Bold = !has_num || num != 0; break;
				case "i": st.Italic = !has_num || num != 0; break;
				case "ul": st.Under = !has_num || num != 0; break;
				case "ulnone": st.Under = false; break;
				case "cf": st.Color = num; break;
				case "plain":
					st.Font = st.Color = 0;
					st.Size = 24;
					st.Bold = st.Italic = st.Under = false;
					break;
				case "pard":
					Pard(c);
					kind = 0;
					break;
				case "ql": case "qj": c.Justify = 0; break;
				case "qc": c.Justify = 1; break;
				case "qr": c.Justify = 2; break;
				case "li": c.IndentLeft = num; break;
				case "ri": c.IndentRight = num; break;
				case "fi": c.IndentFirst = num; break;
				case "sb": c.SpaceBefore = num; break;
				case "sa": c.SpaceAfter = num; break;
				case "keep": c.Keep = true; break;
				case "tqc": kind = 1; break;
				case "tqr": kind = 2; break;
				case "tx":
					c.Tabs.Add(new int[] { num, kind });
					kind = 0;
					break;
				case "tab": run.Append('\t'); break;
				case "line": run.Append('\n'); break;
				case "margl": c.MarginLeft = num; break;
				case "margr": c.MarginRight = num; break;
				case "margt": c.MarginTop = num; break;
				case "margb": c.MarginBottom = num; break;
				// The page size goes to the pages made from here on: the section's pages start at
				// the break before it, which waits for the section's first text.
				case "paperw": c.Paper = section = paper = new Size(num, paper.Height); break;
				case "paperh": c.Paper = section = paper = new Size(paper.Width, num); break;
				case "sectd": c.Paper = section = paper; break;
				case "pgwsxn": c.Paper = section = new Size(num, section.Height); break;
				case "pghsxn": c.Paper = section = new Size(section.Width, num); break;
				case "page": case "sect": breaking = true; break;
				case "par":
					if (breaking)
						c.NewPage();
					breaking = false;
					c.NewParagraph();
					break;
				}
			}
			Flush(c, run, st, font_names, colors);
			// The last paragraph may end without \par.
			if (c.Pending)
				c.NewParagraph();
			// A break at the very end leaves an empty last page.
			if (breaking)
				c.NewPage();
			// The paragraph settings end with the template, as \pard ends them.
			Pard(c);
		}

		// The paragraph settings put back to their defaults.
		private static void Pard(Canvas c)
		{
			c.Justify = c.IndentLeft = c.IndentRight = c.IndentFirst = c.SpaceBefore = c.SpaceAfter = 0;
			c.Keep = false;
			c.Tabs = new ArrayList();
		}

		private static void Flush(Canvas c, StringBuilder run, State st, Hashtable font_names, ArrayList colors)
		{
			if (run.Length == 0 || st.Skip != 0)
				return;
			c.FontName = font_names.ContainsKey(st.Font) ? (string)font_names[st.Font] : "Arial";
			c.FontSize = st.Size / 2f;
			c.FontBold = st.Bold;
			c.FontItalic = st.Italic;
			c.FontUnder = st.Under;
			c.ColorOfText = st.Color < colors.Count ? (Color)colors[st.Color] : Color.Black;
			c.PutText(run.ToString());
			run.Length = 0;
		}
	}
}
