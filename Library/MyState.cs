using System;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// The state of residence chosen on the form, and lookups of state items in a drop-down.
	/// </summary>
	public class MyState
	{
		public string Default = "";
		public string StateCode = "";

		/// <summary>
		/// The item of the combo with this code; for an empty or unknown code the Default's item,
		/// else the first item.
		/// </summary>
		public StateItem GetStateItem(ComboBox combo, string code)
		{
			StateItem item = Find(combo, code);
			if (item == null) item = Find(combo, Default);
			if (item == null && combo.Items.Count > 0) item = combo.Items[0] as StateItem;
			return item;
		}

		/// <summary>
		/// Remembers the state of this item (none for null); true when it differs from before.
		/// </summary>
		public bool Changed(StateItem item)
		{
			string code = (item == null) ? "" : item.StateCode;
			if (code == StateCode) return false;
			StateCode = code;
			return true;
		}

		private static StateItem Find(ComboBox combo, string code)
		{
			if (code == null) return null;
			foreach (object o in combo.Items)
			{
				StateItem item = o as StateItem;
				if (item != null && string.Compare(item.StateCode, code.Trim(), true) == 0) return item;
			}
			return null;
		}
	}
}
