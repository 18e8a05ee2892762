using System;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// Date picker with a custom format. MinDate..MaxDate bound what the user may pick; a value
	/// set by code is kept as given, inside the range or not, so setting Value never throws.
	/// A format of blanks blanks the display.
	/// </summary>
	public class CtrlDate : UserControl
	{
		private DateTimePicker picker;
		private DateTime date_value = DateTime.Today;
		private DateTime date_min = new DateTime(1753, 1, 1);
		private DateTime date_max = new DateTime(9998, 12, 31);
		private bool allow_null = false;
		private bool null_value = false;
		private string custom_format = "MM/dd/yyyy";
		private int lock_sync = 0;

		public event EventHandler ValueChanged;

		public CtrlDate()
		{
			picker = new DateTimePicker();
			picker.Format = DateTimePickerFormat.Custom;
			picker.CustomFormat = custom_format;
			picker.MinDate = DateTimePicker.MinimumDateTime;
			picker.MaxDate = DateTimePicker.MaximumDateTime;
			picker.Dock = DockStyle.Fill;
			picker.ValueChanged += new EventHandler(picker_ValueChanged);
			Controls.Add(picker);
			Size = new Size(88, 21);
			SyncPicker();
		}

		public bool AllowNull
		{
			get { return allow_null; }
			set { allow_null = value; SyncPicker(); }
		}

		/// <summary>
		/// True shows no date (only when AllowNull).
		/// </summary>
		public bool NullValue
		{
			get { return null_value; }
			set { null_value = value; SyncPicker(); }
		}

		public string CustomFormat
		{
			get { return custom_format; }
			set { custom_format = (value == null) ? "" : value; SyncPicker(); }
		}

		public DateTime MinDate
		{
			get { return date_min; }
			set { date_min = value; }
		}

		public DateTime MaxDate
		{
			get { return date_max; }
			set { date_max = value; }
		}

		public DateTime Value
		{
			get { return date_value; }
			set
			{
				bool change = (value != date_value);
				date_value = value;
				SyncPicker();
				if (change) OnValueChanged(EventArgs.Empty);
			}
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (ValueChanged != null) ValueChanged(this, e);
		}

		private void SyncPicker()
		{
			lock_sync++;
			string format = custom_format;
			if (allow_null && null_value) format = "          ";
			// A blank format still needs one character on Mono to draw nothing.
			picker.CustomFormat = (format.Trim().Length == 0) ? "' '" : format;
			DateTime shown = date_value;
			if (shown < DateTimePicker.MinimumDateTime) shown = DateTimePicker.MinimumDateTime;
			if (shown > DateTimePicker.MaximumDateTime) shown = DateTimePicker.MaximumDateTime;
			picker.Value = shown;
			lock_sync--;
		}

		private void picker_ValueChanged(object sender, EventArgs e)
		{
			if (lock_sync > 0) return;
			// The user picks within MinDate..MaxDate.
			DateTime pick = picker.Value.Date;
			if (pick < date_min) pick = date_min;
			if (pick > date_max) pick = date_max;
			null_value = false;
			Value = pick;
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			picker.Enabled = Enabled;
			base.OnEnabledChanged(e);
		}
	}
}
