using System;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// The five font sizes of View > Font Size, from Smallest (0) to Largest (4).
	/// </summary>
	public static class FontSize
	{
		private static readonly float[] factors = { 0.9f, 0.95f, 1.0f, 1.2f, 1.4f };
		private const int medium = 2;

		/// <summary>
		/// The largest size up to Medium at which a form of that minimum size fits the screen.
		/// </summary>
		public static int StartUp(Size form_minimum)
		{
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			for (int i = medium; i > 0; i--)
			{
				if (form_minimum.Width * factors[i] <= area.Width && form_minimum.Height * factors[i] <= area.Height)
				{
					return i;
				}
			}
			return 0;
		}

		public static int Validate(int f_size)
		{
			return Math.Max(0, Math.Min(factors.Length - 1, f_size));
		}

		public static float Factor(int f_size)
		{
			return factors[Validate(f_size)];
		}
	}
}
