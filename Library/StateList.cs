/*
 * Builds the drop-down states from built_in, in code and name pairs, and lets an InitFile rename,
 * add or drop them. DropFill then copies the items into a ComboBox in the same order and selects
 * the state whose code matches Default. Codes are compared without regard to case throughout.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// One state of the drop-downs; shows its name.
	/// </summary>
	public class StateItem
	{
		public string StateCode;
		public string StateName;

		public StateItem(string code, string name)
		{
			StateCode = code;
			StateName = name;
		}

		public override string ToString()
		{
			return StateName;
		}
	}

	/// <summary>
	/// The states offered in the drop-downs, with the one chosen by default.
	/// </summary>
	public class StateList
	{
		/// <summary>
		/// Entries alternate code then name, so the constructor reads them two at a time.
		/// </summary>
		private static readonly string[] built_in = {
			"AL", "Alabama", "AK", "Alaska", "AZ", "Arizona", "AR", "Arkansas", "CA", "California",
			"CO", "Colorado", "CT", "Connecticut", "DE", "Delaware", "DC", "District of Columbia", "FL", "Florida",
			"GA", "Georgia", "HI", "Hawaii", "ID", "Idaho", "IL", "Illinois", "IN", "Indiana",
			"IA", "Iowa", "KS", "Kansas", "KY", "Kentucky", "LA", "Louisiana", "ME", "Maine",
			"MD", "Maryland", "MA", "Massachusetts", "MI", "Michigan", "MN", "Minnesota", "MS", "Mississippi",
			"MO", "Missouri", "MT", "Montana", "NE", "Nebraska", "NV", "Nevada", "NH", "New Hampshire",
			"NJ", "New Jersey", "NM", "New Mexico", "NY", "New York", "NC", "North Carolina", "ND", "North Dakota",
			"OH", "Ohio", "OK", "Oklahoma", "OR", "Oregon", "PA", "Pennsylvania", "RI", "Rhode Island",
			"SC", "South Carolina", "SD", "South Dakota", "TN", "Tennessee", "TX", "Texas", "UT", "Utah",
			"VT", "Vermont", "VA", "Virginia", "WA", "Washington", "WV", "West Virginia", "WI", "Wisconsin",
			"WY", "Wyoming" };

		private ArrayList items;
		private string default_code;

		public StateList()
		{
			items = new ArrayList();
			for (int i = 0; i < built_in.Length; i += 2)
			{
				items.Add(new StateItem(built_in[i], built_in[i + 1]));
			}
			default_code = String.Empty;
		}

		public string Default
		{
			get
			{
				return default_code;
			}
			set
			{
				default_code = value;
			}
		}

		/// <summary>
		/// Each "CODE=Name" line renames a state or adds one at the end; "CODE=" drops it.
		/// </summary>
		public void Override(InitFile init)
		{
			foreach (string key in init.Keys)
			{
				// The code is stored upper-cased when a line adds a state, so added codes match
				// the built-in form.
				string code = key.Trim().ToUpper();
				string name = init.GetString(key);
				int at = Find(code);
				// An empty name drops the state; if no state has that code, nothing changes.
				if (name.Length == 0)
				{
					if (at >= 0)
					{
						items.RemoveAt(at);
					}
				}
				else if (at >= 0)
				{
					((StateItem)items[at]).StateName = name;
				}
				else
				{
					items.Add(new StateItem(code, name));
				}
			}
		}

		/// <summary>
		/// Fills the drop-down with the states and selects the default one.
		/// </summary>
		public void DropFill(ComboBox drop)
		{
			drop.BeginUpdate();
			drop.Items.Clear();
			foreach (StateItem item in items)
			{
				// The drop-down gets new StateItem objects, so later changes to this list do not
				// reach a filled drop-down.
				drop.Items.Add(new StateItem(item.StateCode, item.StateName));
			}
			drop.EndUpdate();
			// An index into items is also the drop-down index, because the items were added in the
			// same order. A default with no matching code leaves the selection as Clear left it.
			int at = Find(default_code);
			if (at >= 0)
			{
				drop.SelectedIndex = at;
			}
		}

		private int Find(string code)
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (String.Compare(((StateItem)items[i]).StateCode, code, true) == 0)
				{
					return i;
				}
			}
			// -1 means no state has the code, for example the empty default.
			return -1;
		}
	}
}
