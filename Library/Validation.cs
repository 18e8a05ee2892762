using System;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// An input error: the message to show (empty = focus only) and the control to focus; the
	/// TabPage holding that control is found by walking up its parents.
	/// </summary>
	public class Validation : Exception
	{
		public Control TheControl;
		public TabPage TheTab;

		public Validation(string message, Control control) : base(message)
		{
			TheControl = control;
			Control c = control;
			while (c != null && !(c is TabPage))
			{
				c = c.Parent;
			}
			TheTab = (TabPage)c;
		}
	}
}
