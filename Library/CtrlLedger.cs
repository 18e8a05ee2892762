/*
 * A read-only grid control that stores only the cells written, in a hashtable keyed by packed
 * column and row, each cell keeping the style fields current when it was written. Every change to
 * cells, sizes, headings or selection goes through Redraw, which recomputes the scrollbars in
 * UpdateScroll and invalidates unless Suspend has raised lock_draw. RowLayout sets the on-screen
 * order: heading rows from the top, data rows from top_row until they would reach the footnotes,
 * then footnote rows at the bottom. OnPaint, RowAt and so HitTest and mouse selection all share
 * that layout, and ShowRow moves top_row so the selected data row stays in view.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// How a click selects in a CtrlLedger.
	/// </summary>
	public enum LedgerAutoSelect
	{
		/// <summary>
		/// None ignores clicks and arrow keys for selection; Cell highlights only the SelectedX
		/// cell of the selected row; any other value highlights the whole row.
		/// </summary>
		None,
		Cell,
		OneBand,
		Vertical
	}

	/// <summary>
	/// Grid lines drawn by a CtrlLedger.
	/// </summary>
	public enum LedgerGridLines
	{
		None
	}

	/// <summary>
	/// Horizontal cell alignments (CtrlLedger.CellAlignX).
	/// </summary>
	public class LedgerAlignX
	{
		public const int Left = 0;
	}

	/// <summary>
	/// Vertical cell alignments (CtrlLedger.CellAlignY).
	/// </summary>
	public class LedgerAlignY
	{
		public const int Center = 1;
	}

	/// <summary>
	/// The same horizontal alignments under the older names.
	/// </summary>
	public class AlignX
	{
		/// <summary>
		/// DrawCell acts only on 1 (centre) and 2 (right); 0 or any other value draws at the left.
		/// </summary>
		public const int LEFT = 0;
		public const int CENTER = 1;
		public const int RIGHT = 2;
	}

	/// <summary>
	/// The same vertical alignments under the older names.
	/// </summary>
	public class AlignY
	{
		/// <summary>
		/// DrawCell centres for 1 and bottom-aligns for 2; 0 or any other value keeps text at the
		/// top.
		/// </summary>
		public const int TOP = 0;
	}

	/// <summary>
	/// Read-only text grid. Cells are addressed [col, row] from 1; the first HeadingSize rows stay
	/// on top and the last FootnoteSize rows stay at the bottom, the data rows between them
	/// scroll. A cell takes the font, colour and alignment current when it is written.
	/// SelectedY is the 0-based data row (headings excluded), -1 for none.
	/// </summary>
	public class CtrlLedger : Control
	{
		private class Cell
		{
			public string Text;
			public Font TheFont;
			public Color TheColor;
			public int AlignX;
			public int AlignY;
		}

		/// <summary>
		/// Padding added to both sides of a measured width and taken off both sides of a cell
		/// before its text is drawn.
		/// </summary>
		private const int CellPad = 2;
		/// <summary>
		/// Absent cells read as empty text, so only written cells cost memory.
		/// </summary>
		private Hashtable cells = new Hashtable();
		/// <summary>
		/// Missing entries fall back to ColWidth's 80 pixels and RowHeight's Font.Height + 2.
		/// </summary>
		private Hashtable col_size = new Hashtable();
		private Hashtable row_size = new Hashtable();
		/// <summary>
		/// The highest column and row ever written or sized; only Reset lowers them, so writing
		/// empty text keeps the grid size.
		/// </summary>
		private int col_count = 0;
		private int row_count = 0;
		private int heading_size = 0;
		private int footnote_size = 0;
		private int selected_x = -1;
		private int selected_y = -1;
		/// <summary>
		/// First shown data row, 0-based from just below the headings; left_px is the horizontal
		/// scroll offset in pixels.
		/// </summary>
		private int top_row = 0;
		private int left_px = 0;
		/// <summary>
		/// Shared by Suspend/Resume and UpdateScroll: while above zero Redraw does nothing and the
		/// scrollbar handlers ignore the value changes UpdateScroll makes itself.
		/// </summary>
		private int lock_draw = 0;
		private VScrollBar scroll_v;
		private HScrollBar scroll_h;

		public int CellAlignX = 0;
		public int CellAlignY = 0;
		public string FontName = "Microsoft Sans Serif";
		public int FontSize = 12;	// in pixels: rows the callers size at 120% of it fit the text
		public bool FontBold = false;
		public bool FontItalic = false;
		public bool FontUnder = false;
		public Color ColorOfText = SystemColors.WindowText;
		public bool CanScrollH = false;
		public bool CanScrollV = true;
		public bool Effects = false;
		public bool HotTracking = false;
		public bool TipActive = false;
		public LedgerAutoSelect AutoSelect = LedgerAutoSelect.None;
		public LedgerGridLines GridLines = LedgerGridLines.None;

		public CtrlLedger()
		{
			// UserPaint makes OnPaint draw everything; Selectable lets the Focus call in
			// OnMouseDown take the keyboard for arrow-key selection.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			scroll_v = new VScrollBar();
			scroll_v.Dock = DockStyle.Right;
			scroll_v.Visible = false;
			scroll_v.ValueChanged += new EventHandler(scroll_v_ValueChanged);
			scroll_h = new HScrollBar();
			scroll_h.Dock = DockStyle.Bottom;
			scroll_h.Visible = false;
			scroll_h.ValueChanged += new EventHandler(scroll_h_ValueChanged);
			Controls.Add(scroll_v);
			Controls.Add(scroll_h);
		}

		public string this[int col, int row]
		{
			get
			{
				Cell c = (Cell)cells[Key(col, row)];
				return (c == null) ? "" : c.Text;
			}
			// A write replaces the whole cell, so changing FontBold or ColorOfText later does not
			// restyle cells already written; null is stored as empty text.
			set
			{
				Cell c = new Cell();
				c.Text = (value == null) ? "" : value;
				c.TheFont = CurrentFont();
				c.TheColor = ColorOfText;
				c.AlignX = CellAlignX;
				c.AlignY = CellAlignY;
				cells[Key(col, row)] = c;
				if (col > col_count) col_count = col;
				if (row > row_count) row_count = row;
				Redraw();
			}
		}

		public int HeadingSize
		{
			get { return heading_size; }
			set { heading_size = value; Redraw(); }
		}

		public int FootnoteSize
		{
			get { return footnote_size; }
			set { footnote_size = value; Redraw(); }
		}

		public int SelectedX
		{
			get { return selected_x; }
			set { selected_x = value; Redraw(); }
		}

		public int SelectedY
		{
			get { return selected_y; }
			set
			{
				selected_y = value;
				// ShowRow runs before Redraw so UpdateScroll places the scrollbar at the new
				// top_row; a value outside the data rows is kept but scrolls nothing.
				ShowRow(value);
				Redraw();
			}
		}

		/// <summary>
		/// Stops drawing until Resume.
		/// </summary>
		public void Suspend()
		{
			lock_draw++;
		}

		public void Resume()
		{
			// Nested Suspend calls need as many Resume calls before drawing restarts; extra Resume
			// calls cannot push the counter below zero.
			if (lock_draw > 0) lock_draw--;
			ShowRow(selected_y);
			Redraw();
		}

		/// <summary>
		/// Empties the grid: cells, sizes, headings, footnotes and selection.
		/// </summary>
		public void Reset()
		{
			cells.Clear();
			col_size.Clear();
			row_size.Clear();
			col_count = 0;
			row_count = 0;
			heading_size = 0;
			footnote_size = 0;
			selected_x = -1;
			selected_y = -1;
			top_row = 0;
			left_px = 0;
			Redraw();
		}

		public void XSize(int col, int px)
		{
			col_size[col] = px;
			if (col > col_count) col_count = col;
			Redraw();
		}

		public void YSize(int row, int px)
		{
			row_size[row] = px;
			if (row > row_count) row_count = row;
			Redraw();
		}

		/// <summary>
		/// Width that fits the widest text of the column.
		/// </summary>
		public int XAuto(int col)
		{
			// Counts every written cell of the column, headings and footnotes included; a column
			// with no cells gives 0.
			int w = 0;
			for (int row = 1; row <= row_count; row++)
			{
				Cell c = (Cell)cells[Key(col, row)];
				if (c != null) w = Math.Max(w, Measure(c).Width);
			}
			return w;
		}

		/// <summary>
		/// Height that fits the tallest text of the row.
		/// </summary>
		public int YAuto(int row)
		{
			int h = 0;
			for (int col = 1; col <= col_count; col++)
			{
				Cell c = (Cell)cells[Key(col, row)];
				if (c != null) h = Math.Max(h, Measure(c).Height);
			}
			// A row with no cells gets the control's font height, and the +2 matches RowHeight's
			// default.
			if (h == 0) h = Font.Height;
			return h + 2;
		}

		/// <summary>
		/// The cell under a control-relative point; col and row stay 0 where there is none.
		/// </summary>
		public void HitTest(int x, int y, ref int col, ref int row)
		{
			col = 0;
			row = 0;
			int r = RowAt(y);
			int c = ColAt(x);
			// Both must land on a drawn row and a column; otherwise col and row both stay 0.
			if (r > 0 && c > 0)
			{
				col = c;
				row = r;
			}
		}

		private static long Key(int col, int row)
		{
			// Column in the high 32 bits, row in the low 32 as unsigned so a negative row cannot
			// spread its sign into the column; (2, 3) gives 0x0000000200000003.
			return ((long)col << 32) | (uint)row;
		}

		private Font CurrentFont()
		{
			FontStyle style = FontStyle.Regular;
			if (FontBold) style |= FontStyle.Bold;
			if (FontItalic) style |= FontStyle.Italic;
			if (FontUnder) style |= FontStyle.Underline;
			// Size is in pixels; Math.Max keeps a zero or negative FontSize from asking for a font
			// of no size.
			return new Font(FontName, Math.Max(1, FontSize), style, GraphicsUnit.Pixel);
		}

		private Size Measure(Cell c)
		{
			Size s = TextRenderer.MeasureText(c.Text, c.TheFont, Size.Empty, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
			// Height is left unpadded; YAuto adds its own 2 pixels.
			return new Size(s.Width + 2 * CellPad, s.Height);
		}

		private int ColWidth(int col)
		{
			object o = col_size[col];
			return (o == null) ? 80 : (int)o;
		}

		private int RowHeight(int row)
		{
			object o = row_size[row];
			return (o == null) ? Font.Height + 2 : (int)o;
		}

		private int DataCount
		{
			// With 10 rows, 1 heading and 2 footnotes this is 7 data rows, indices 0..6; it stays
			// 0 when headings and footnotes cover every row.
			get { return Math.Max(0, row_count - heading_size - footnote_size); }
		}

		private Rectangle Area
		{
			get
			{
				Rectangle r = ClientRectangle;
				if (scroll_v.Visible) r.Width -= scroll_v.Width;
				if (scroll_h.Visible) r.Height -= scroll_h.Height;
				return r;
			}
		}

		/// <summary>
		/// Rows in drawing order with their top pixel; rows scrolled out are left out.
		/// </summary>
		private ArrayList RowLayout(out ArrayList tops)
		{
			ArrayList rows = new ArrayList();
			tops = new ArrayList();
			Rectangle area = Area;
			int y = 0;
			for (int row = 1; row <= heading_size && row <= row_count; row++)
			{
				rows.Add(row);
				tops.Add(y);
				y += RowHeight(row);
			}
			// Only rows past the headings count, so a row that is both heading and footnote is
			// drawn once, as a heading.
			int foot_h = 0;
			for (int row = row_count - footnote_size + 1; row <= row_count; row++)
			{
				if (row > heading_size) foot_h += RowHeight(row);
			}
			int data_first = heading_size + 1 + top_row;
			int data_last = row_count - footnote_size;
			for (int row = data_first; row <= data_last; row++)
			{
				// A data row that would overlap the footnotes is not drawn, even in part.
				if (y + RowHeight(row) > area.Height - foot_h) break;
				rows.Add(row);
				tops.Add(y);
				y += RowHeight(row);
			}
			// Footnotes sit at the bottom of the area, or right after the last row drawn when that
			// row ends lower; area 200 high, footnotes 40, data ending at 120 gives foot_y 160.
			int foot_y = Math.Max(y, area.Height - foot_h);
			for (int row = Math.Max(row_count - footnote_size + 1, heading_size + 1); row <= row_count; row++)
			{
				rows.Add(row);
				tops.Add(foot_y);
				foot_y += RowHeight(row);
			}
			return rows;
		}

		private int RowAt(int y)
		{
			ArrayList tops;
			ArrayList rows = RowLayout(out tops);
			for (int i = 0; i < rows.Count; i++)
			{
				int row = (int)rows[i];
				int top = (int)tops[i];
				if (y >= top && y < top + RowHeight(row)) return row;
			}
			// 0 for a y in no drawn row, such as the gap above the footnotes.
			return 0;
		}

		private int ColAt(int x)
		{
			// Columns start left_px pixels left of the edge, matching OnPaint.
			int left = -left_px;
			for (int col = 1; col <= col_count; col++)
			{
				int w = ColWidth(col);
				if (x >= left && x < left + w) return col;
				left += w;
			}
			return 0;
		}

		/// <summary>
		/// How many data rows fit between headings and footnotes.
		/// </summary>
		private int DataVisible()
		{
			// Subtracts heading and footnote heights, then counts data rows from top_row while
			// height remains; at least 1 so LargeChange and ShowRow never get zero.
			int h = Area.Height;
			for (int row = 1; row <= heading_size && row <= row_count; row++) h -= RowHeight(row);
			for (int row = Math.Max(row_count - footnote_size + 1, heading_size + 1); row <= row_count; row++) h -= RowHeight(row);
			int n = 0;
			for (int row = heading_size + 1 + top_row; row <= row_count - footnote_size; row++)
			{
				h -= RowHeight(row);
				if (h < 0) break;
				n++;
			}
			return Math.Max(1, n);
		}

		private void ShowRow(int index)
		{
			// Above the view it jumps straight to the index; below it top_row steps one at a time,
			// since DataVisible depends on the heights of the rows from top_row on.
			if (index < 0 || index >= DataCount) return;
			if (index < top_row) top_row = index;
			while (index >= top_row + DataVisible() && top_row < index) top_row++;
		}

		private void Redraw()
		{
			if (lock_draw > 0) return;
			UpdateScroll();
			Invalidate();
		}

		private void UpdateScroll()
		{
			lock_draw++;
			int total_w = 0;
			for (int col = 1; col <= col_count; col++) total_w += ColWidth(col);
			scroll_h.Visible = CanScrollH && total_w > ClientSize.Width;
			// Keeps top_row on an existing data row after rows are removed.
			if (top_row > Math.Max(0, DataCount - 1)) top_row = Math.Max(0, DataCount - 1);
			int visible = DataVisible();
			// Stays visible while scrolled down even when all rows would fit, so the user can
			// scroll back.
			scroll_v.Visible = CanScrollV && (top_row > 0 || DataCount > visible);
			if (scroll_v.Visible)
			{
				scroll_v.Minimum = 0;
				scroll_v.LargeChange = visible;
				// The user can drag to Maximum - LargeChange + 1: with 20 data rows and 5 in view,
				// top_row reaches 15, showing rows 15..19.
				scroll_v.Maximum = Math.Max(0, DataCount - 1);
				scroll_v.Value = Math.Min(top_row, scroll_v.Maximum);
			}
			else
			{
				// Without the bar every data row fits, so the view returns to the first.
				top_row = 0;
			}
			if (scroll_h.Visible)
			{
				scroll_h.Minimum = 0;
				scroll_h.LargeChange = Math.Max(1, Area.Width);
				scroll_h.Maximum = total_w;
				// The same rule as vertically: the right edge of the last column can at most meet
				// the area's right edge.
				scroll_h.Value = Math.Min(left_px, Math.Max(0, total_w - Area.Width + 1));
			}
			else
			{
				left_px = 0;
			}
			lock_draw--;
		}

		private void scroll_v_ValueChanged(object sender, EventArgs e)
		{
			if (lock_draw > 0) return;
			top_row = scroll_v.Value;
			Invalidate();
		}

		private void scroll_h_ValueChanged(object sender, EventArgs e)
		{
			if (lock_draw > 0) return;
			left_px = scroll_h.Value;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle area = Area;
			// A disabled grid fills with the control colour; the clip keeps cells from drawing
			// under the scrollbars.
			g.FillRectangle(new SolidBrush(Enabled ? BackColor : SystemColors.Control), area);
			g.SetClip(area);
			ArrayList tops;
			ArrayList rows = RowLayout(out tops);
			for (int i = 0; i < rows.Count; i++)
			{
				int row = (int)rows[i];
				int top = (int)tops[i];
				int h = RowHeight(row);
				int data = row - heading_size - 1;
				// Highlight only a data row that is the selection, and only when enabled and
				// AutoSelect is not None.
				bool band = Enabled && data >= 0 && data == selected_y && data < DataCount && AutoSelect != LedgerAutoSelect.None;
				int left = -left_px;
				for (int col = 1; col <= col_count; col++)
				{
					int w = ColWidth(col);
					Rectangle r = new Rectangle(left, top, w, h);
					bool mark = band && (AutoSelect != LedgerAutoSelect.Cell || col == selected_x);
					if (mark) g.FillRectangle(SystemBrushes.Highlight, r);
					Cell c = (Cell)cells[Key(col, row)];
					if (c != null) DrawCell(g, area, c, r, mark);
					left += w;
				}
			}
			g.ResetClip();
			base.OnPaint(e);
		}

		private void DrawCell(Graphics g, Rectangle area, Cell c, Rectangle r, bool mark)
		{
			TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding | TextFormatFlags.SingleLine;
			if (c.AlignX == 1) flags |= TextFormatFlags.HorizontalCenter;
			else if (c.AlignX == 2) flags |= TextFormatFlags.Right;
			if (c.AlignY == 1) flags |= TextFormatFlags.VerticalCenter;
			else if (c.AlignY == 2) flags |= TextFormatFlags.Bottom;
			Color color = mark ? SystemColors.HighlightText : (Enabled ? c.TheColor : SystemColors.GrayText);
			// Text taller than its row may run into the rows beside it, never into the next column.
			g.SetClip(Rectangle.Intersect(area, new Rectangle(r.X, r.Y - r.Height, r.Width, 3 * r.Height)));
			r.Inflate(-CellPad, 0);
			// NoClipping lets text use the taller clip set above rather than the padded rectangle.
			TextRenderer.DrawText(g, c.Text, c.TheFont, r, color, flags | TextFormatFlags.NoClipping);
			g.SetClip(area);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (AutoSelect == LedgerAutoSelect.None) return;
			int col = 0, row = 0;
			HitTest(e.X, e.Y, ref col, ref row);
			// A click on a heading or footnote gives an index outside 0..DataCount-1 and changes
			// nothing.
			int data = row - heading_size - 1;
			if (row > 0 && data >= 0 && data < DataCount)
			{
				selected_x = col;
				SelectedY = data;
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!scroll_v.Visible) return;
			// Three rows per wheel step whatever the delta, clamped to the highest value a drag
			// can reach; setting Value moves top_row through scroll_v_ValueChanged.
			int v = scroll_v.Value - Math.Sign(e.Delta) * 3;
			scroll_v.Value = Math.Max(0, Math.Min(v, Math.Max(0, scroll_v.Maximum - scroll_v.LargeChange + 1)));
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Otherwise Up and Down move focus to another control instead of reaching OnKeyDown.
			if (keyData == Keys.Up || keyData == Keys.Down) return true;
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (AutoSelect == LedgerAutoSelect.None || DataCount == 0) return;
			// With no selection (-1) Up does nothing and Down selects the first data row.
			if (e.KeyCode == Keys.Up && selected_y > 0) SelectedY = selected_y - 1;
			if (e.KeyCode == Keys.Down && selected_y < DataCount - 1) SelectedY = selected_y + 1;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			Redraw();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}
	}
}
