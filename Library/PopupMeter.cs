/*
 * Shows a small dialog with a 0–100 progress bar. MeterOn builds and shows it, CallbackProgress
 * moves the bar, and MeterOff closes and disposes it. The work runs on the UI thread, so each
 * change calls Refresh to paint at once rather than wait for queued messages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// A small progress window shown while a long task runs on the calling thread.
	/// </summary>
	public class PopupMeter
	{
		private Form parent;
		private float grow;
		private Form popup;
		private ProgressBar bar;

		public PopupMeter(Form parent_form, float grow_rate)
		{
			parent = parent_form;
			grow = grow_rate;
			popup = null;
			bar = null;
		}

		public void MeterOn()
		{
			// Calling MeterOn twice replaces the first window rather than leaving it open.
			MeterOff();
			popup = new Form();
			popup.FormBorderStyle = FormBorderStyle.FixedDialog;
			popup.ControlBox = false;
			popup.ShowInTaskbar = false;
			popup.Text = "Loading...";
			popup.ClientSize = new Size((int)(300 * grow), (int)(40 * grow));
			popup.StartPosition = FormStartPosition.CenterScreen;
			bar = new ProgressBar();
			bar.Minimum = 0;
			bar.Maximum = 100;
			bar.Bounds = new Rectangle((int)(10 * grow), (int)(10 * grow), (int)(280 * grow), (int)(20 * grow));
			popup.Controls.Add(bar);
			// The popup is owned by the parent only when the parent is visible, which keeps it
			// above that window.
			if (parent != null && parent.Visible)
			{
				popup.Show(parent);
			}
			else
			{
				popup.Show();
			}
			popup.Refresh();
		}

		public void CallbackProgress(int level)
		{
			if (bar != null)
			{
				// ProgressBar throws outside Minimum..Maximum, so 150 becomes 100 and -5 becomes
				// 0. Calls made before MeterOn or after MeterOff do nothing.
				bar.Value = Math.Max(0, Math.Min(100, level));
				popup.Refresh();
			}
		}

		public void MeterOff()
		{
			if (popup != null)
			{
				popup.Close();
				popup.Dispose();
				popup = null;
				bar = null;
			}
		}
	}
}
