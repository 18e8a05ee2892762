using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace Library
{
/// <summary>
/// A chart of named series by x (an age), drawn to a bitmap. Kind 1 series are areas over an x
/// range; kind 2 series are bands of a column at each x that ColumnAdd names. Title and legend
/// positions are fractions of the image.
/// </summary>
public class Graph
{
	public const int OptionAreaPlateau = 1;		// each x is a flat step instead of a point
	public const int OptionMaskMinus = 2;		// values below 0 are painted in ColorOfMask
	public const int OptionStack = 4;			// sits on top of the series added before

	private class Series
	{
		public string Title;
		public int XFrom;
		public int XTo;
		public Color Color;
		public int Kind;
		public int Options;
		public double[] Values;
	}

	private class Mark
	{
		public double At;
		public string Label;
		public Mark(double at, string label)
		{
			At = at;
			Label = label;
		}
	}

	private ArrayList series = new ArrayList();
	private ArrayList columns = new ArrayList();
	private ArrayList rows = new ArrayList();
	private string[] title = new string[0];
	private float titleSize = 0.05F;
	private Color fadeFrom;
	private Color fadeTo;
	private string description = "";
	internal double ScaleLow;
	internal double ScaleHigh;

	public object Tag { get; set; }
	public int ViewX { get; set; }			// depth of the 3-D edge, in 1/256 of the width
	public int ViewY { get; set; }			// height of the 3-D edge, in 1/256 of the height
	public float TitleX { get; set; }
	public float TitleY { get; set; }
	public float LegendX { get; set; }
	public float LegendY { get; set; }
	public Color ColorOfBase { get; set; }
	public Color ColorOfMask { get; set; }
	public Color ColorOfLabel { get; set; }
	public Color ColorOfLegend { get; set; }
	public Color ColorOfTitle { get; set; }

	public Graph()
	{
		TitleX = 0.5F;
		TitleY = 0.1F;
		LegendX = 0.15F;
		LegendY = 0.135F;
		Reset();
	}

	/// <summary>
	/// Drops series, columns, rows, titles, description and colours. Tag and the layout stay.
	/// </summary>
	public void Reset()
	{
		series.Clear();
		columns.Clear();
		rows.Clear();
		title = new string[0];
		titleSize = 0.05F;
		description = "";
		ScaleLow = 0;
		ScaleHigh = 0;
		fadeFrom = Color.FromArgb(0, 40, 112);
		fadeTo = Color.FromArgb(0, 0, 32);
		ColorOfBase = Color.White;
		ColorOfMask = Color.FromArgb(0, 16, 64);
		ColorOfLabel = Color.White;
		ColorOfLegend = Color.White;
		ColorOfTitle = Color.White;
	}

	public string Description
	{
		get { return description; }
		set { description = (value == null) ? "" : value; }
	}

	/// <summary>
	/// What the user may change in FormGraphView: view, title and legend places, as
	/// "Name=value;..." in the invariant culture. Unknown names are passed over.
	/// </summary>
	public string Layout
	{
		get
		{
			return String.Format(CultureInfo.InvariantCulture,
				"ViewX={0};ViewY={1};TitleX={2};TitleY={3};LegendX={4};LegendY={5}",
				ViewX, ViewY, TitleX, TitleY, LegendX, LegendY);
		}
		set
		{
			foreach(string item in (value == null ? "" : value).Split(';'))
			{
				string[] pair = item.Split('=');
				float f;
				if(pair.Length != 2 || !Single.TryParse(pair[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				{
					continue;
				}
				switch(pair[0].Trim())
				{
					case "ViewX": ViewX = (int)f; break;
					case "ViewY": ViewY = (int)f; break;
					case "TitleX": TitleX = f; break;
					case "TitleY": TitleY = f; break;
					case "LegendX": LegendX = f; break;
					case "LegendY": LegendY = f; break;
				}
			}
		}
	}

	public void BackdropFade(Color from, Color to)
	{
		fadeFrom = from;
		fadeTo = to;
	}

	public void DataAdd(string title, int xFrom, int xTo, Color color, int kind)
	{
		DataAdd(title, xFrom, xTo, color, kind, 0);
	}

	public void DataAdd(string title, int xFrom, int xTo, Color color, int kind, int options)
	{
		Series s = new Series();
		s.Title = title;
		s.XFrom = xFrom;
		s.XTo = xTo;
		s.Color = color;
		s.Kind = kind;
		s.Options = options;
		s.Values = new double[Math.Max(0, xTo - xFrom + 1)];
		series.Add(s);
	}

	/// <summary>
	/// Sets the value of the named series at x; a name or x outside the series is passed over.
	/// </summary>
	public void SetValue(string title, int x, double v)
	{
		Series s = Find(title);
		if(s != null && x >= s.XFrom && x <= s.XTo)
		{
			s.Values[x - s.XFrom] = v;
		}
	}

	/// <summary>
	/// The values of the named series from its first x on, or null (for the tests).
	/// </summary>
	internal double[] GetValues(string title)
	{
		Series s = Find(title);
		return (s == null) ? null : (double[])s.Values.Clone();
	}

	/// <summary>
	/// The colour of the named series (for the tests).
	/// </summary>
	internal Color SeriesColor(string title)
	{
		return Find(title).Color;
	}

	/// <summary>
	/// The series titles in the order added (for the tests).
	/// </summary>
	internal string[] SeriesTitles()
	{
		string[] result = new string[series.Count];
		for(int i = 0; i < series.Count; ++i)
		{
			result[i] = ((Series)series[i]).Title;
		}
		return result;
	}

	public void TitleText(string[] lines, float size)
	{
		title = (lines == null) ? new string[0] : lines;
		titleSize = size;
	}

	public void ColumnAdd(int x, string label)
	{
		columns.Add(new Mark(x, label));
	}

	/// <summary>
	/// Adds a y gridline; the scale grows to hold it.
	/// </summary>
	public void RowAdd(double y, string label)
	{
		rows.Add(new Mark(y, label));
		ScaleLow = Math.Min(ScaleLow, y);
		ScaleHigh = Math.Max(ScaleHigh, y);
	}

	/// <summary>
	/// Labels the x range of the area series every 1, 2, 5, 10 or 20 steps.
	/// </summary>
	public void AutoColumn()
	{
		columns.Clear();
		int lo, hi;
		if(!AreaRange(out lo, out hi))
		{
			return;
		}
		int step = 1;
		foreach(int s in new int[] {1, 2, 5, 10, 20})
		{
			step = s;
			if((hi - lo) / s < 10)
			{
				break;
			}
		}
		for(int x = lo; x <= hi; ++x)
		{
			if(x % step == 0)
			{
				columns.Add(new Mark(x, x.ToString()));
			}
		}
	}

	/// <summary>
	/// Sets the y scale to hold the data, with gridlines at a round step.
	/// </summary>
	public void AutoRow()
	{
		double lo = 0, hi = 0;
		DataRange(ref lo, ref hi);
		RowAuto(lo, hi);
	}

	internal void RowAuto(double lo, double hi)
	{
		rows.Clear();
		if(hi <= lo)
		{
			hi = lo + 1;
		}
		double step = Math.Pow(10, Math.Floor(Math.Log10((hi - lo) / 5)));
		foreach(double m in new double[] {1, 2, 2.5, 5, 10})
		{
			if((hi - lo) / (step * m) <= 6)
			{
				step *= m;
				break;
			}
		}
		ScaleLow = Math.Floor(lo / step) * step;
		ScaleHigh = Math.Ceiling(hi / step) * step;
		for(double y = ScaleLow; y <= ScaleHigh + step / 2; y += step)
		{
			rows.Add(new Mark(y, TextForm.SetDollar((decimal)y, 0)));
		}
	}

	/// <summary>
	/// Draws the graph at w x h pixels.
	/// </summary>
	public Bitmap Draw(int w, int h)
	{
		Bitmap b = new Bitmap(w, h, PixelFormat.Format32bppArgb);
		Graphics g = Graphics.FromImage(b);
		g.SmoothingMode = SmoothingMode.AntiAlias;
		g.TextRenderingHint = TextRenderingHint.AntiAlias;
		LinearGradientBrush back = new LinearGradientBrush(new Rectangle(0, 0, w, h + 1), fadeFrom, fadeTo, 90F);
		g.FillRectangle(back, 0, 0, w, h);
		back.Dispose();

		Font font_title = new Font(FontFamily.GenericSansSerif, Math.Max(1F, h * titleSize), FontStyle.Bold, GraphicsUnit.Pixel);
		Font font_text = new Font(FontFamily.GenericSansSerif, Math.Max(1F, h * 0.032F), FontStyle.Regular, GraphicsUnit.Pixel);
		StringFormat centre = new StringFormat();
		centre.Alignment = StringAlignment.Center;
		centre.LineAlignment = StringAlignment.Center;

		// Title lines, centred as a block on (TitleX, TitleY); a null line is passed over.
		ArrayList lines = new ArrayList();
		foreach(string line in title)
		{
			if(line != null)
			{
				lines.Add(line);
			}
		}
		float line_h = font_title.GetHeight(g);
		float ty = h * TitleY - line_h * lines.Count / 2;
		SolidBrush brush = new SolidBrush(ColorOfTitle);
		foreach(string line in lines)
		{
			g.DrawString(line, font_title, brush, w * TitleX, ty + line_h / 2, centre);
			ty += line_h;
		}
		brush.Dispose();

		// Legend: a grid of swatches and titles from (LegendX, LegendY).
		float text_h = font_text.GetHeight(g);
		float cell = 0;
		foreach(Series s in series)
		{
			cell = Math.Max(cell, g.MeasureString(s.Title, font_text).Width + text_h * 1.5F);
		}
		float lx = w * LegendX;
		float ly = h * LegendY;
		int per_line = Math.Max(1, (int)((w * 0.95F - lx) / Math.Max(1F, cell)));
		brush = new SolidBrush(ColorOfLegend);
		for(int i = 0; i < series.Count; ++i)
		{
			Series s = (Series)series[i];
			float x = lx + (i % per_line) * cell;
			float y = ly + (i / per_line) * text_h;
			SolidBrush swatch = new SolidBrush(s.Color);
			g.FillRectangle(swatch, x, y + text_h * 0.2F, text_h * 0.6F, text_h * 0.6F);
			swatch.Dispose();
			g.DrawString(s.Title, font_text, brush, x + text_h, y);
		}
		float legend_bottom = ly + ((series.Count + per_line - 1) / per_line) * text_h;
		brush.Dispose();

		// The plot, between the y labels on the left and the x labels below.
		float left = w * 0.15F;
		float right = w * 0.95F;
		float top = Math.Max(legend_bottom + text_h, h * 0.2F);
		float bottom = h * 0.82F;
		if(bottom - top < h * 0.2F)
		{
			top = bottom - h * 0.2F;
		}
		double lo = ScaleLow, hi = ScaleHigh;
		if(hi <= lo)
		{
			DataRange(ref lo, ref hi);
		}
		if(hi <= lo)
		{
			hi = lo + 1;
		}
		float dx = ViewX * w / 256F;
		float dy = ViewY * h / 256F;
		Scale sc = new Scale(lo, hi, top, bottom);

		// Gridlines and their labels; a label that would overlap the one below is left out.
		Pen grid = new Pen(Color.FromArgb(72, ColorOfLabel));
		brush = new SolidBrush(ColorOfLabel);
		StringFormat right_align = new StringFormat();
		right_align.Alignment = StringAlignment.Far;
		right_align.LineAlignment = StringAlignment.Center;
		float last_label = Single.MaxValue;
		ArrayList sorted = new ArrayList(rows);
		sorted.Sort(new MarkOrder());
		foreach(Mark r in sorted)
		{
			float y = sc.Y(r.At);
			g.DrawLine(grid, left, y, right, y);
			if(last_label - y >= text_h)
			{
				g.DrawString(r.Label, font_text, brush, left - text_h * 0.3F, y, right_align);
				last_label = y;
			}
		}
		grid.Dispose();

		// Area series, last first, so the first added lie on top; masked values below 0 are
		// painted over in ColorOfMask inside the plot.
		g.SetClip(new RectangleF(left, top, right - left, bottom - top));
		int area_lo, area_hi;
		bool areas = AreaRange(out area_lo, out area_hi);
		float unit = (right - dx - left) / (area_hi - area_lo + 1);
		Hashtable low = new Hashtable();
		Hashtable high = new Hashtable();
		Stacks(low, high);
		for(int i = series.Count - 1; i >= 0; --i)
		{
			Series s = (Series)series[i];
			if(s.Kind != 1 || s.Values.Length == 0)
			{
				continue;
			}
			double[] l = (double[])low[s], t = (double[])high[s];
			ArrayList up = new ArrayList(), down = new ArrayList();
			for(int k = 0; k < s.Values.Length; ++k)
			{
				float x0 = left + (s.XFrom + k - area_lo) * unit;
				if((s.Options & OptionAreaPlateau) != 0)
				{
					up.Add(new PointF(x0, sc.Y(t[k])));
					up.Add(new PointF(x0 + unit, sc.Y(t[k])));
					down.Insert(0, new PointF(x0, sc.Y(l[k])));
					down.Insert(0, new PointF(x0 + unit, sc.Y(l[k])));
				}
				else
				{
					up.Add(new PointF(x0 + unit / 2, sc.Y(t[k])));
					down.Insert(0, new PointF(x0 + unit / 2, sc.Y(l[k])));
				}
			}
			up.AddRange(down);
			PointF[] shape = (PointF[])up.ToArray(typeof(PointF));
			Solid(g, shape, s.Color, dx, dy);
			if((s.Options & OptionMaskMinus) != 0)
			{
				for(int k = 0; k < s.Values.Length; ++k)
				{
					if(s.Values[k] < 0)
					{
						float x0 = left + (s.XFrom + k - area_lo) * unit;
						float y0 = sc.Y(0), y1 = sc.Y(s.Values[k]);
						SolidBrush mask = new SolidBrush(ColorOfMask);
						g.FillRectangle(mask, x0, y0, unit, Math.Max(0F, y1 - y0));
						mask.Dispose();
					}
				}
			}
		}

		g.ResetClip();

		// Columns: bands of the kind 2 series at each column's x, and the x labels.
		StringFormat top_centre = new StringFormat();
		top_centre.Alignment = StringAlignment.Center;
		for(int c = 0; c < columns.Count; ++c)
		{
			Mark m = (Mark)columns[c];
			float cx;
			float bar;
			if(areas)
			{
				cx = left + ((float)m.At - area_lo + 0.5F) * unit;
				bar = unit * 0.6F;
			}
			else
			{
				float slot = (right - dx - left) / columns.Count;
				cx = left + (c + 0.5F) * slot;
				bar = slot * 0.4F;
			}
			for(int i = series.Count - 1; i >= 0; --i)
			{
				Series s = (Series)series[i];
				int k = (int)m.At - s.XFrom;
				if(s.Kind != 2 || k < 0 || k >= s.Values.Length)
				{
					continue;
				}
				float y0 = sc.Y(((double[])low[s])[k]), y1 = sc.Y(((double[])high[s])[k]);
				PointF[] shape = {new PointF(cx - bar / 2, Math.Min(y0, y1)), new PointF(cx + bar / 2, Math.Min(y0, y1)),
					new PointF(cx + bar / 2, Math.Max(y0, y1)), new PointF(cx - bar / 2, Math.Max(y0, y1))};
				Solid(g, shape, s.Color, dx, dy);
			}
			g.DrawString(m.Label, font_text, brush, cx, bottom + text_h * 0.3F, top_centre);
		}
		brush.Dispose();

		// The zero line and the y axis.
		Pen pen = new Pen(ColorOfBase, Math.Max(1F, h / 192F));
		g.DrawLine(pen, left, sc.Y(0), right, sc.Y(0));
		g.DrawLine(pen, left, top, left, bottom);
		pen.Dispose();

		font_title.Dispose();
		font_text.Dispose();
		g.Dispose();
		return b;
	}

	/// <summary>
	/// Writes the graph as a 512 x 384 PNG file.
	/// </summary>
	public void FileOut(string path)
	{
		Bitmap b = Draw(512, 384);
		b.Save(path, ImageFormat.Png);
		b.Dispose();
	}

	private Series Find(string title)
	{
		foreach(Series s in series)
		{
			if(s.Title == title)
			{
				return s;
			}
		}
		return null;
	}

	/// <summary>
	/// The x range of the area (kind 1) series; false when there are none.
	/// </summary>
	private bool AreaRange(out int lo, out int hi)
	{
		lo = Int32.MaxValue;
		hi = Int32.MinValue;
		foreach(Series s in series)
		{
			if(s.Kind == 1 && s.Values.Length > 0)
			{
				lo = Math.Min(lo, s.XFrom);
				hi = Math.Max(hi, s.XTo);
			}
		}
		if(lo > hi)
		{
			lo = hi = 0;
			return false;
		}
		return true;
	}

	/// <summary>
	/// The bottom and top of every series at each x: a stacked series starts on the top of the
	/// one added before it, and a masked value below 0 counts as 0.
	/// </summary>
	private void Stacks(Hashtable low, Hashtable high)
	{
		Series prev = null;
		foreach(Series s in series)
		{
			double[] l = new double[s.Values.Length];
			double[] t = new double[s.Values.Length];
			for(int k = 0; k < s.Values.Length; ++k)
			{
				double v = s.Values[k];
				if((s.Options & OptionMaskMinus) != 0 && v < 0)
				{
					v = 0;
				}
				int j = s.XFrom + k - (prev == null ? 0 : prev.XFrom);
				if((s.Options & OptionStack) != 0 && prev != null && j >= 0 && j < prev.Values.Length)
				{
					l[k] = ((double[])high[prev])[j];
				}
				t[k] = l[k] + v;
			}
			low[s] = l;
			high[s] = t;
			prev = s;
		}
	}

	/// <summary>
	/// Widens lo and hi to hold every drawn value (masked values below 0 are not drawn).
	/// </summary>
	internal void DataRange(ref double lo, ref double hi)
	{
		Hashtable low = new Hashtable();
		Hashtable high = new Hashtable();
		Stacks(low, high);
		foreach(Series s in series)
		{
			double[] l = (double[])low[s], t = (double[])high[s];
			for(int k = 0; k < s.Values.Length; ++k)
			{
				lo = Math.Min(lo, Math.Min(l[k], t[k]));
				hi = Math.Max(hi, Math.Max(l[k], t[k]));
			}
		}
	}

	/// <summary>
	/// Fills a shape with its 3-D edge behind it, the edge offset by (dx, -dy) in a darker shade.
	/// </summary>
	private static void Solid(Graphics g, PointF[] shape, Color color, float dx, float dy)
	{
		if(dx != 0 || dy != 0)
		{
			PointF[] edge = new PointF[shape.Length];
			for(int i = 0; i < shape.Length; ++i)
			{
				edge[i] = new PointF(shape[i].X + dx, shape[i].Y - dy);
			}
			SolidBrush dark = new SolidBrush(Color.FromArgb(color.R * 3 / 5, color.G * 3 / 5, color.B * 3 / 5));
			g.FillPolygon(dark, edge);
			dark.Dispose();
		}
		SolidBrush fill = new SolidBrush(color);
		g.FillPolygon(fill, shape);
		fill.Dispose();
	}

	private class Scale
	{
		private double lo, hi;
		private float top, bottom;
		public Scale(double lo, double hi, float top, float bottom)
		{
			this.lo = lo;
			this.hi = hi;
			this.top = top;
			this.bottom = bottom;
		}
		public float Y(double v)
		{
			return (float)(bottom - (v - lo) / (hi - lo) * (bottom - top));
		}
	}

	private class MarkOrder : IComparer
	{
		public int Compare(object a, object b)
		{
			return ((Mark)a).At.CompareTo(((Mark)b).At);
		}
	}
}
}
