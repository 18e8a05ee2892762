namespace Library
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Drawing.Printing;
	using System.IO;
	using System.Text;
	using PdfSharp.Drawing;
	using PdfSharp.Fonts;
	using PdfSharp.Pdf;

	/// <summary>
	/// Pages of text and images, measured in twips (1440 an inch) from the page's top left corner.
	/// PutText adds text to the paragraph in the making; NewParagraph lays it out at CursorY
	/// between the margins (wrapped at the right margin, justified, at the tab stops) on page
	/// PageNumber, moves CursorY below it and goes on to a new page at the bottom margin; a
	/// line feed in the text starts a new line.
	/// Text may carry inline commands: {FontBold,true}, {ColorOfText,r,g,b} and
	/// {Image,x,y,w,h,path,relative}; a backslash with two hexadecimal digits is the character of
	/// that code (CanvasEscape.Out writes them so).
	/// An image is absolute on the page, or with relative true placed in its line, x from the
	/// left margin and y from the line's top, the line as tall as the image.
	/// Pages are drawn to a Bitmap, printed through System.Drawing.Printing or written to PDF.
	/// </summary>
	public class Canvas
	{
		// One thing drawn on a page: text from its baseline, or an image from its top left.
		private class Mark
		{
			public int X, Y, W, H, Ascent;
			public string Text;
			public string Font;
			public float Size;
			public FontStyle Style;
			public Color Color;
			public Bitmap Picture;
			public bool Relative;

			public Mark Copy()
			{
				return (Mark)MemberwiseClone();
			}
		}

		private class Page
		{
			public Size Size;
			public ArrayList Marks = new ArrayList();
		}

		private static Graphics measure = Graphics.FromImage(new Bitmap(1, 1));
		private static StringFormat typographic;
		private static Hashtable fonts = new Hashtable();

		private ArrayList pages = new ArrayList();
		private ArrayList paragraph = new ArrayList();
		private string printer = string.Empty;

		public int PageNumber { get; set; }
		public int CursorY { get; set; }
		public int MarginTop { get; set; }
		public int MarginBottom { get; set; }
		public string FontName { get; set; }
		public float FontSize { get; set; }
		public bool FontBold { get; set; }
		public bool FontItalic { get; set; }
		public bool FontUnder { get; set; }
		public int Justify { get; set; }
		public int DrawResolution { get; set; }

		/// <summary>The print controller Print uses; null for the system's own.</summary>
		public PrintController Controller { get; set; }

		// Set by Template.ToCanvas: the size of the pages made from now on, the side margins, the
		// paragraph's indents and spacing, whether its lines keep to one page, the tab stops
		// ({position from the left margin, 0 left / 1 centre / 2 right}) and the text colour.
		internal Size Paper { get; set; }
		internal int MarginLeft { get; set; }
		internal int MarginRight { get; set; }
		internal int IndentLeft { get; set; }
		internal int IndentRight { get; set; }
		internal int IndentFirst { get; set; }
		internal int SpaceBefore { get; set; }
		internal int SpaceAfter { get; set; }
		internal bool Keep { get; set; }
		internal ArrayList Tabs { get; set; }
		internal Color ColorOfText { get; set; }

		static Canvas()
		{
			measure.PageUnit = GraphicsUnit.Pixel;
			typographic = (StringFormat)StringFormat.GenericTypographic.Clone();
			typographic.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
		}

		public Canvas()
		{
			DrawResolution = 96;
			Reset();
		}

		/// <summary>Installed printer names (none: an empty list); null when they cannot be read.</summary>
		public string[] Printers
		{
			get
			{
				try
				{
					PrinterSettings.StringCollection list = PrinterSettings.InstalledPrinters;
					string[] names = new string[list.Count];
					for (int i = 0; i < names.Length; i++)
						names[i] = list[i];
					return names;
				}
				catch
				{
					return null;
				}
			}
		}

		public string DefaultPrinter
		{
			get { return new PrinterSettings().PrinterName; }
		}

		/// <summary>Empties the canvas for the printer named ("" or null: the default printer, or the screen).</summary>
		public void Reset(string printer_name)
		{
			Reset();
			printer = printer_name == null ? string.Empty : printer_name;
		}

		/// <summary>Empties the canvas and lets go of its printer.</summary>
		public void Reset()
		{
			pages = new ArrayList();
			paragraph.Clear();
			printer = string.Empty;
			Paper = new Size(12240, 15840);
			PageNumber = 1;
			MarginTop = MarginBottom = MarginLeft = MarginRight = 1440;
			CursorY = MarginTop;
			FontName = "Arial";
			FontSize = 10;
			FontBold = FontItalic = FontUnder = false;
			ColorOfText = Color.Black;
			Justify = 0;
			IndentLeft = IndentRight = IndentFirst = SpaceBefore = SpaceAfter = 0;
			Keep = false;
			Tabs = new ArrayList();
		}

		/// <summary>True when the printer cannot print.</summary>
		public bool Status()
		{
			// Mono throws for a printer CUPS does not know: that one cannot print either.
			try
			{
				PrinterSettings s = new PrinterSettings();
				if (printer.Length > 0)
					s.PrinterName = printer;
				return !s.IsValid;
			}
			catch
			{
				return true;
			}
		}

		/// <summary>Adds a copy of every page of another canvas.</summary>
		public void Import(Canvas from)
		{
			foreach (Page p in from.pages)
			{
				Page copy = new Page();
				copy.Size = p.Size;
				copy.Marks.AddRange(p.Marks);
				pages.Add(copy);
			}
		}

		public int PageTotal
		{
			get { return pages.Count; }
		}

		/// <summary>The number of things on a page, 0 when it is empty; -1 for no such page.</summary>
		public int GetPageForm(int page)
		{
			if (page < 1 || page > pages.Count)
				return -1;
			return ((Page)pages[page - 1]).Marks.Count;
		}

		public void Delete(int page)
		{
			pages.RemoveAt(page - 1);
		}

		/// <summary>A page's size in twips; for a page not made yet, the size it will have.</summary>
		public Size GetPageSize(int page)
		{
			if (page < 1 || page > pages.Count)
				return Paper;
			return ((Page)pages[page - 1]).Size;
		}

		/// <summary>The width of the widest page, in twips.</summary>
		public int PageMaxWidth
		{
			get
			{
				int w = pages.Count == 0 ? Paper.Width : 0;
				foreach (Page p in pages)
					w = Math.Max(w, p.Size.Width);
				return w;
			}
		}

		internal bool Pending
		{
			get { return paragraph.Count > 0; }
		}

		/// <summary>Goes on to the next page, made now at the size of Paper.</summary>
		internal void NewPage()
		{
			// A page not made yet is made here, at the new size.
			if (PageNumber <= pages.Count)
				PageNumber++;
			CursorY = MarginTop;
			Sheet();
		}

		private Page Sheet()
		{
			while (pages.Count < PageNumber)
			{
				Page p = new Page();
				p.Size = Paper;
				pages.Add(p);
			}
			return (Page)pages[PageNumber - 1];
		}

		private Mark Style()
		{
			Mark m = new Mark();
			m.Font = FontName;
			m.Size = FontSize;
			m.Style = (FontBold ? FontStyle.Bold : 0) | (FontItalic ? FontStyle.Italic : 0) | (FontUnder ? FontStyle.Underline : 0);
			m.Color = ColorOfText;
			return m;
		}

		/// <summary>Adds text, with its inline commands, to the paragraph in the making.</summary>
		public void PutText(string text)
		{
			StringBuilder word = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (Hex(text, i))
				{
					word.Append((char)Convert.ToInt32(text.Substring(i + 1, 2), 16));
					i += 2;
				}
				else if (c == '{' || c == ' ' || c == '\t' || c == '\n')
				{
					PutWord(word);
					if (c == '{')
						i = Command(text, i + 1);
					else
					{
						Mark m = Style();
						m.Text = c.ToString();
						paragraph.Add(m);
					}
				}
				else
					word.Append(c);
			}
			PutWord(word);
		}

		private void PutWord(StringBuilder word)
		{
			if (word.Length == 0)
				return;
			Mark m = Style();
			m.Text = word.ToString();
			paragraph.Add(m);
			word.Length = 0;
		}

		// A backslash and two hexadecimal digits: the character of that code.
		private static bool Hex(string text, int at)
		{
			return text[at] == '\\' && at + 2 < text.Length && Uri.IsHexDigit(text[at + 1]) && Uri.IsHexDigit(text[at + 2]);
		}

		// Runs the command that starts at text[at]; returns the index of its closing brace.
		private int Command(string text, int at)
		{
			ArrayList args = new ArrayList();
			StringBuilder arg = new StringBuilder();
			for (; at < text.Length && text[at] != '}'; at++)
			{
				if (Hex(text, at))
				{
					arg.Append((char)Convert.ToInt32(text.Substring(at + 1, 2), 16));
					at += 2;
				}
				else if (text[at] == ',')
				{
					args.Add(arg.ToString().Trim());
					arg.Length = 0;
				}
				else
					arg.Append(text[at]);
			}
			args.Add(arg.ToString().Trim());
			switch ((string)args[0])
			{
			case "FontBold":
				FontBold = bool.Parse((string)args[1]);
				break;
			case "ColorOfText":
				ColorOfText = Color.FromArgb(int.Parse((string)args[1]), int.Parse((string)args[2]), int.Parse((string)args[3]));
				break;
			case "Image":
				Mark m = new Mark();
				m.X = int.Parse((string)args[1]);
				m.Y = int.Parse((string)args[2]);
				m.W = int.Parse((string)args[3]);
				m.H = int.Parse((string)args[4]);
				// Read whole, format from the content, so that the file can be deleted at once.
				using (MemoryStream s = new MemoryStream(File.ReadAllBytes((string)args[5])))
				using (Image i = Image.FromStream(s))
					m.Picture = new Bitmap(i);
				m.Relative = bool.Parse((string)args[6]);
				paragraph.Add(m);
				break;
			}
			return at;
		}

		private static Font GetFont(string name, float size, FontStyle style)
		{
			string key = name + "|" + size + "|" + (int)style;
			Font f = (Font)fonts[key];
			if (f == null)
			{
				f = new Font(FontFiles.Face(name), size * 20, style, GraphicsUnit.World);
				fonts[key] = f;
			}
			return f;
		}

		// Width of a text in twips, and the font's ascent and line spacing.
		private static int Width(Mark m)
		{
			lock (measure)
				return (int)Math.Round(measure.MeasureString(m.Text, GetFont(m.Font, m.Size, m.Style), PointF.Empty, typographic).Width);
		}

		private static void Metrics(Mark m, out int ascent, out int spacing)
		{
			lock (measure)
			{
				FontFamily f = GetFont(m.Font, m.Size, m.Style).FontFamily;
				float em = m.Size * 20 / f.GetEmHeight(m.Style);
				ascent = (int)(f.GetCellAscent(m.Style) * em);
				spacing = (int)(f.GetLineSpacing(m.Style) * em);
			}
		}

		/// <summary>Lays out the paragraph at CursorY and moves CursorY below it; an empty one is a blank line.</summary>
		public void NewParagraph()
		{
			int left = MarginLeft + IndentLeft;
			int right = Sheet().Size.Width - MarginRight - IndentRight;
			ArrayList lines = new ArrayList();
			ArrayList line = new ArrayList();
			int x = left + IndentFirst;
			int space = 0;
			int kind = 0, stop = 0, from = 0;
			foreach (Mark piece in paragraph)
			{
				if (piece.Picture != null)
				{
					Mark m = piece.Copy();
					if (m.Relative)
						m.X += MarginLeft;
					line.Add(m);
				}
				else if (piece.Text == " ")
				{
					if (line.Count > from)
						space += Width(piece);
				}
				else if (piece.Text == "\n")
				{
					Align(line, from, x, kind, stop);
					lines.Add(line);
					line = new ArrayList();
					x = left;
					space = kind = from = 0;
				}
				else if (piece.Text == "\t")
				{
					Align(line, from, x, kind, stop);
					x = kind == 0 ? x : stop;
					kind = 0;
					stop = x - MarginLeft + 1;
					foreach (int[] tab in Tabs)
					{
						if (tab[0] >= stop)
						{
							kind = tab[1];
							stop = tab[0];
							break;
						}
					}
					// Past the last tab stop: every half inch.
					if (stop < x - MarginLeft + 1)
						stop = (x - MarginLeft) / 720 * 720 + 720;
					stop += MarginLeft;
					x = stop;
					from = line.Count;
					space = 0;
				}
				else
				{
					Mark m = piece.Copy();
					m.W = Width(m);
					if (kind == 0 && line.Count > 0 && x + space + m.W > right)
					{
						lines.Add(line);
						line = new ArrayList();
						x = left;
						space = 0;
						from = 0;
					}
					m.X = x + space;
					x = m.X + m.W;
					space = 0;
					line.Add(m);
				}
			}
			Align(line, from, x, kind, stop);
			lines.Add(line);

			// Each line's ascent, height and end; a paragraph kept together that does not fit
			// below CursorY starts a new page.
			int[,] sizes = new int[lines.Count, 3];
			int total = SpaceBefore;
			for (int i = 0; i < lines.Count; i++)
			{
				Mark empty = Style();
				Metrics(empty, out sizes[i, 0], out sizes[i, 1]);
				sizes[i, 2] = left;
				foreach (Mark m in (ArrayList)lines[i])
				{
					if (m.Picture == null)
					{
						int a, h;
						Metrics(m, out a, out h);
						sizes[i, 0] = Math.Max(sizes[i, 0], a);
						sizes[i, 1] = Math.Max(sizes[i, 1], h);
						sizes[i, 2] = Math.Max(sizes[i, 2], m.X + m.W);
					}
					else if (m.Relative)
						sizes[i, 1] = Math.Max(sizes[i, 1], m.Y + m.H);
				}
				total += sizes[i, 1];
			}
			if (Keep && CursorY + total > Sheet().Size.Height - MarginBottom && CursorY > MarginTop)
				NewPage();
			CursorY += SpaceBefore;
			for (int i = 0; i < lines.Count; i++)
			{
				Page page = Sheet();
				if (CursorY + sizes[i, 1] > page.Size.Height - MarginBottom && CursorY > MarginTop)
				{
					NewPage();
					page = Sheet();
				}
				int shift = Justify == 1 ? (right - sizes[i, 2]) / 2 : Justify == 2 ? right - sizes[i, 2] : 0;
				foreach (Mark m in (ArrayList)lines[i])
				{
					if (m.Picture == null)
					{
						m.X += shift;
						m.Y = CursorY + sizes[i, 0];
						Metrics(m, out m.Ascent, out m.H);
					}
					else if (m.Relative)
						m.Y += CursorY;
					page.Marks.Add(m);
				}
				CursorY += sizes[i, 1];
			}
			CursorY += SpaceAfter;
			paragraph.Clear();
		}

		// Moves the text after a centre or right tab stop so that it centres or ends there.
		private static void Align(ArrayList line, int from, int x, int kind, int stop)
		{
			if (kind == 0)
				return;
			int shift = kind == 1 ? -(x - stop) / 2 : -(x - stop);
			for (int i = from; i < line.Count; i++)
			{
				Mark m = (Mark)line[i];
				if (m.Picture == null)
					m.X += shift;
			}
		}

		// Draws a page on g, whose units are 1 / (1440 * scale) inch.
		private void Render(Page page, Graphics g, float scale)
		{
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			foreach (Mark m in page.Marks)
			{
				if (m.Picture != null)
					g.DrawImage(m.Picture, m.X * scale, m.Y * scale, m.W * scale, m.H * scale);
				else
				{
					using (Font f = new Font(FontFiles.Face(m.Font), m.Size * 20 * scale, m.Style, GraphicsUnit.World))
					using (Brush b = new SolidBrush(m.Color))
						g.DrawString(m.Text, f, b, m.X * scale, (m.Y - m.Ascent) * scale, typographic);
				}
			}
		}

		/// <summary>A page (from 1) drawn at DrawResolution dots an inch.</summary>
		public Image Draw(int page)
		{
			Page p = (Page)pages[page - 1];
			float scale = DrawResolution / 1440f;
			Bitmap b = new Bitmap(Math.Max(1, (int)(p.Size.Width * scale)), Math.Max(1, (int)(p.Size.Height * scale)));
			b.SetResolution(DrawResolution, DrawResolution);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.White);
				g.PageUnit = GraphicsUnit.Pixel;
				Render(p, g, scale);
			}
			return b;
		}

		/// <summary>Fills the preview with every page, drawn at DrawResolution.</summary>
		public void ToPreview(CtrlPreview preview)
		{
			preview.Reset();
			for (int i = 0; i < pages.Count; i++)
				preview[i] = Draw(i + 1);
		}

		/// <summary>Prints every page on the canvas's printer, as a job of that name.</summary>
		public void Print(string name)
		{
			if (pages.Count == 0)
				return;
			PrintDocument doc = new PrintDocument();
			doc.DocumentName = name;
			if (printer.Length > 0)
				doc.PrinterSettings.PrinterName = printer;
			if (Controller != null)
				doc.PrintController = Controller;
			int n = 0;
			doc.QueryPageSettings += delegate(object sender, QueryPageSettingsEventArgs e)
			{
				Size s = ((Page)pages[n]).Size;
				e.PageSettings.Landscape = s.Width > s.Height;
			};
			doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				// Units of a point, from the paper's corner rather than the printable area's (the hard
				// margins come in 1/100 inch).
				e.Graphics.PageUnit = GraphicsUnit.Point;
				e.Graphics.TranslateTransform(-e.PageSettings.HardMarginX * 0.72f, -e.PageSettings.HardMarginY * 0.72f);
				Render((Page)pages[n], e.Graphics, 1f / 20f);
				n++;
				e.HasMorePages = n < pages.Count;
			};
			doc.Print();
		}

		/// <summary>Writes every page to a PDF file.</summary>
		public void ExportToPDF(string path)
		{
			lock (fonts)
			{
				if (GlobalFontSettings.FontResolver == null)
					GlobalFontSettings.FontResolver = new FontFiles();
			}
			PdfDocument doc = new PdfDocument();
			foreach (Page p in pages)
			{
				PdfPage pdf = doc.AddPage();
				pdf.Width = XUnit.FromPoint(p.Size.Width / 20.0);
				pdf.Height = XUnit.FromPoint(p.Size.Height / 20.0);
				using (XGraphics g = XGraphics.FromPdfPage(pdf))
				{
					foreach (Mark m in p.Marks)
					{
						if (m.Picture != null)
						{
							MemoryStream s = new MemoryStream();
							m.Picture.Save(s, ImageFormat.Png);
							s.Position = 0;
							g.DrawImage(XImage.FromStream(s), m.X / 20.0, m.Y / 20.0, m.W / 20.0, m.H / 20.0);
						}
						else
							g.DrawString(m.Text, new XFont(FontFiles.Face(m.Font), m.Size, (XFontStyleEx)m.Style),
								new XSolidBrush(XColor.FromArgb(m.Color.ToArgb())), m.X / 20.0, m.Y / 20.0, XStringFormats.BaseLineLeft);
					}
				}
			}
			doc.Save(path);
		}

		// The text on a page, a line for each thing written, for the tests.
		internal string PageText(int page)
		{
			StringBuilder s = new StringBuilder();
			foreach (Mark m in ((Page)pages[page - 1]).Marks)
				if (m.Text != null)
					s.Append(m.Text).Append('\n');
			return s.ToString();
		}

		// The fonts: a name is drawn in the family that fontconfig gives GDI+ for it when that
		// family has TrueType files under /usr/share/fonts, which PDFsharp reads too, else in
		// DejaVu Sans; so the screen, the printer and the PDF measure text alike.
		private class FontFiles : IFontResolver
		{
			private static string[] files = Directory.GetFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories);
			private static Hashtable faces = new Hashtable();

			public static string Face(string name)
			{
				lock (faces)
				{
					string face = (string)faces[name];
					if (face == null)
					{
						using (FontFamily f = new FontFamily(name))
							face = File(f.Name, string.Empty) != null || File(f.Name, "-Regular") != null ? f.Name : "DejaVu Sans";
						faces[name] = face;
					}
					return face;
				}
			}

			private static string File(string face, string style)
			{
				foreach (string f in files)
					if (string.Compare(Path.GetFileNameWithoutExtension(f), face.Replace(" ", string.Empty) + style, true) == 0)
						return f;
				return null;
			}

			public FontResolverInfo ResolveTypeface(string face, bool bold, bool italic)
			{
				string[] styles = bold && italic ? new string[] { "-BoldOblique", "-BoldItalic" } : bold ? new string[] { "-Bold" } : italic ? new string[] { "-Oblique", "-Italic" } : new string[] { string.Empty, "-Regular" };
				foreach (string style in styles)
					if (File(face, style) != null)
						return new FontResolverInfo(File(face, style));
				// No such style: the plain face, made bold or slanted by PDFsharp.
				return new FontResolverInfo(File(face, string.Empty) ?? File(face, "-Regular"), bold, italic);
			}

			public byte[] GetFont(string file)
			{
				return System.IO.File.ReadAllBytes(file);
			}
		}
	}

	/// <summary>
	/// Escapes text for a parameter of an inline canvas command: \ , { } become a backslash and
	/// their code in two hexadecimal digits, so the text keeps no brace for the RTF around it.
	/// </summary>
	public class CanvasEscape
	{
		public static string Out(string text)
		{
			StringBuilder s = new StringBuilder();
			foreach (char c in text)
			{
				if (c == '\\' || c == ',' || c == '{' || c == '}')
					s.Append('\\').Append(((int)c).ToString("x2"));
				else
					s.Append(c);
			}
			return s.ToString();
		}
	}
}
