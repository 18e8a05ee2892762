/*
 * Keeps page images in a 0-based list that may hold null gaps, draws them stacked down a scrolling
 * surface, and sizes a page to the control's width. Any change to the pages or the title font goes
 * through Relayout, which sets the scroll extent and repaints. OnPaint walks the same list with
 * the same title, image and gap spacing, so the two methods must stay in step.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// Page preview: the page images one under the other, each under a "Page n" title, in a
	/// scrolling panel. Pages are set by 0-based index.
	/// </summary>
	public class CtrlPreview : UserControl
	{
		private const int PageGap = 8;
		/// <summary>
		/// Holds an Image or null per page. Setting index 3 on an empty list adds nulls at 0 to 2,
		/// which paint as titles only.
		/// </summary>
		private ArrayList pages = new ArrayList();
		private Font title_font;

		public CtrlPreview()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
			BackColor = SystemColors.AppWorkspace;
			AutoScroll = true;
			// The title font starts as the control's font at construction; assigning null to
			// TitleFont later falls back to whatever Font is then.
			title_font = Font;
		}

		public Font TitleFont
		{
			get { return title_font; }
			set { title_font = (value == null) ? Font : value; Relayout(); }
		}

		public Image this[int index]
		{
			// An index outside the list reads as null rather than throwing.
			get { return (index >= 0 && index < pages.Count) ? (Image)pages[index] : null; }
			set
			{
				while (pages.Count <= index) pages.Add(null);
				pages[index] = value;
				Relayout();
			}
		}

		/// <summary>
		/// Resolution at which a page this many inches wide fits the width of the control.
		/// </summary>
		public int PixelPerInch(decimal pageWidthInches)
		{
			// For example, a client width of 800 with a 17-pixel scroll bar leaves 800 - 16 - 17 =
			// 767 pixels; for 8.5 inches, 767 / 8.5 = 90.2 gives 90.
			int width = ClientSize.Width - 2 * PageGap - SystemInformation.VerticalScrollBarWidth;
			if (pageWidthInches <= 0 || width <= 0) return 1;
			return Math.Max(1, (int)(width / pageWidthInches));
		}

		public void Reset()
		{
			pages.Clear();
			Relayout();
		}

		private void Relayout()
		{
			int h = PageGap;
			int w = 0;
			foreach (Image page in pages)
			{
				// Each page adds its title height, its image height and one gap. A null page adds
				// only the title and the gap.
				h += title_font.Height + ((page == null) ? 0 : page.Height) + PageGap;
				if (page != null) w = Math.Max(w, page.Width);
			}
			// The gap is added on both sides of the widest page.
			AutoScrollMinSize = new Size(w + 2 * PageGap, h);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			// AutoScrollPosition is negative when scrolled, so adding it shifts the drawing up and
			// left.
			int y = PageGap + AutoScrollPosition.Y;
			int x = PageGap + AutoScrollPosition.X;
			for (int i = 0; i < pages.Count; i++)
			{
				Image page = (Image)pages[i];
				g.DrawString("Page " + (i + 1).ToString(), title_font, SystemBrushes.ControlText, x, y);
				y += title_font.Height;
				if (page != null)
				{
					g.FillRectangle(Brushes.White, x, y, page.Width, page.Height);
					g.DrawImage(page, x, y, page.Width, page.Height);
					g.DrawRectangle(Pens.Black, x, y, page.Width, page.Height);
					y += page.Height;
				}
				y += PageGap;
			}
			base.OnPaint(e);
		}
	}
}
