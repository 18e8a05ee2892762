using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// Scales a form's layout and fonts by a factor, from the bounds and fonts it had when it
	/// loaded.
	/// </summary>
	public class Sizer
	{
		private class Design
		{
			public Rectangle Bounds;
			public Font Font;
			public bool Fixed;
		}

		private Form form;
		// Parents before their children: a parent's new bounds move its anchored children,
		// which then take their own.
		private OrderedDictionary designs;
		private ArrayList removed;
		private Size client;
		private Size minimum;
		private float factor;

		/// <summary>
		/// Changes nothing: the layout is taken at the first Update, as the framework's own
		/// scaling and the form's code left it when the form loads. The client area is taken
		/// here, as designed: Mono gives a form without a control box its caption only when the
		/// window is made, and takes the caption's height from the client area.
		/// </summary>
		public Sizer(Form the_form)
		{
			form = the_form;
			client = form.ClientSize;
			minimum = form.MinimumSize;
			designs = null;
			removed = new ArrayList();
			factor = 1.0f;
		}

		/// <summary>
		/// The control keeps the bounds its owner gives it; only its font is scaled.
		/// </summary>
		public void Remove(Control control)
		{
			removed.Add(control);
		}

		/// <summary>
		/// Takes the control's present bounds, which code placed at the present factor.
		/// </summary>
		public void Reset(Control control)
		{
			if (designs != null)
			{
				Design design = new Design();
				design.Font = control.Font;
				design.Bounds = Unscale(control.Bounds);
				design.Fixed = removed.Contains(control);
				designs[control] = design;
			}
		}

		/// <summary>
		/// Scales the client area, the controls and their fonts. Room the user added to the
		/// form is kept.
		/// </summary>
		public void Update(float grow)
		{
			if (designs == null)
			{
				designs = new OrderedDictionary();
				Capture(form);
			}
			Size extra = form.ClientSize - Scale(client, factor);
			factor = grow;
			form.SuspendLayout();
			FormMin(factor);
			form.ClientSize = Scale(client, factor);
			foreach (DictionaryEntry entry in designs)
			{
				Control control = (Control)entry.Key;
				Design design = (Design)entry.Value;
				Font font = new Font(design.Font.FontFamily, design.Font.Size * factor, design.Font.Style, design.Font.Unit);
				if (!font.Equals(control.Font))
				{
					control.Font = font;
				}
				if (!design.Fixed && !(control is TabPage) && control.Dock == DockStyle.None)
				{
					control.Bounds = Scale(design.Bounds, factor);
				}
			}
			if (form.FormBorderStyle == FormBorderStyle.Sizable || form.FormBorderStyle == FormBorderStyle.SizableToolWindow)
			{
				form.ClientSize = Scale(client, factor) + new Size(Math.Max(0, extra.Width), Math.Max(0, extra.Height));
			}
			form.ResumeLayout(true);
		}

		/// <summary>
		/// Scales the minimum size of a resizable form.
		/// </summary>
		public void FormMin(float grow)
		{
			if (designs != null && !minimum.IsEmpty)
			{
				form.MinimumSize = Scale(minimum, grow);
			}
		}

		/// <summary>
		/// Scales the size of a fixed dialog.
		/// </summary>
		public void FormSize(float grow)
		{
			if (designs != null)
			{
				form.ClientSize = Scale(client, grow);
			}
		}

		private void Capture(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				Design design = new Design();
				design.Bounds = control.Bounds;
				design.Font = control.Font;
				design.Fixed = removed.Contains(control);
				designs[control] = design;
				Capture(control);
			}
		}

		private Rectangle Unscale(Rectangle r)
		{
			return new Rectangle((int)Math.Round(r.X / factor), (int)Math.Round(r.Y / factor), (int)Math.Round(r.Width / factor), (int)Math.Round(r.Height / factor));
		}

		// Sizes are rounded up (past the factor's float noise): Mono draws no line of text that
		// its control's scaled font does not fit in whole.
		private static Rectangle Scale(Rectangle r, float grow)
		{
			return new Rectangle((int)Math.Round(r.X * grow), (int)Math.Round(r.Y * grow), (int)Math.Ceiling(r.Width * grow - 0.001f), (int)Math.Ceiling(r.Height * grow - 0.001f));
		}

		private static Size Scale(Size s, float grow)
		{
			return new Size((int)Math.Round(s.Width * grow), (int)Math.Round(s.Height * grow));
		}
	}
}
