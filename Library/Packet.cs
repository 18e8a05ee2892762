/*
 * Keeps each key's single value in one case-insensitive dictionary and its indexed elements in a
 * second, so one key can hold both at once. Setters store objects as given, and the typed getters
 * convert on read through the private To* helpers, which turn null or unconvertible values into
 * defaults. MarkupOut and MarkupIn carry both dictionaries through XML using the virtual
 * Write/Read pair, which subclasses can override. Nested Packets recurse through WriteValue and
 * ReadValue, and ReadValue rebuilds the subclass from its Type name.
 */
namespace Library
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Text;
	using System.Xml;

	/// <summary>
	/// Typed key/value bag, the unit of every exchange. Keys ignore case. A key holds one value
	/// (this[key]) and, apart from it, a sparse array of values (this[key, index]).
	/// Getters never throw: a missing key or index gives 0, "", false, an empty Packet or an
	/// empty byte[].
	/// </summary>
	public class Packet
	{
		private Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// SortedDictionary keeps each array's elements in index order, which SizeArray and Write
		/// rely on; indices need not be contiguous.
		/// </summary>
		private Dictionary<string, SortedDictionary<int, object>> arrays = new Dictionary<string, SortedDictionary<int, object>>(StringComparer.OrdinalIgnoreCase);
		private object tag;

		public Packet()
		{
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public virtual object this[string key]
		{
			get
			{
				object v;
				values.TryGetValue(key, out v);
				return v;
			}
			// Storing null keeps the key, so TestValue stays true and the XML form writes
			// Type="Null".
			set { values[key] = value; }
		}

		public object this[string key, int index]
		{
			get
			{
				SortedDictionary<int, object> a;
				object v = null;
				if (arrays.TryGetValue(key, out a))
					a.TryGetValue(index, out v);
				return v;
			}
			set
			{
				SortedDictionary<int, object> a;
				if (!arrays.TryGetValue(key, out a))
				{
					// The inner dictionary is created on the first element written for a key, so
					// an array present here always has at least one element.
					a = new SortedDictionary<int, object>();
					arrays[key] = a;
				}
				a[index] = value;
			}
		}

		public virtual void Reset()
		{
			values.Clear();
			arrays.Clear();
		}

		public void Import(Packet from)
		{
			// Overwrites: values from the other Packet win.
			Import(from, true);
		}

		/// <summary>Copies every value and array element; with overwrite false, keys already
		/// present here are kept.</summary>
		public void Import(Packet from, bool overwrite)
		{
			foreach (KeyValuePair<string, object> e in from.values)
			{
				if (overwrite || !values.ContainsKey(e.Key))
					values[e.Key] = e.Value;
			}
			foreach (KeyValuePair<string, SortedDictionary<int, object>> e in from.arrays)
			{
				// With overwrite false, an array whose key already exists here is skipped whole,
				// even where the indices differ. With overwrite true, elements merge by index, and
				// indices held only here survive. Nested Packets are copied by reference, so both
				// bags share them.
				if (!overwrite && arrays.ContainsKey(e.Key))
					continue;
				foreach (KeyValuePair<int, object> x in e.Value)
					this[e.Key, x.Key] = x.Value;
			}
		}

		public bool TestValue(string key)
		{
			return values.ContainsKey(key);
		}

		public bool TestArray(string key)
		{
			SortedDictionary<int, object> a;
			return arrays.TryGetValue(key, out a) && a.Count > 0;
		}

		public int SizeArray(string key)
		{
			SortedDictionary<int, object> a;
			if (!arrays.TryGetValue(key, out a) || a.Count == 0)
				return 0;
			// The keys ascend, so the last one is the highest index; elements at 0 and 5 give a
			// size of 6, not 2.
			int max = 0;
			foreach (int i in a.Keys)
				max = i;
			return max + 1;
		}

		public void DropValue(string key)
		{
			values.Remove(key);
			arrays.Remove(key);
		}

		public void DropPacket(Packet keys)
		{
			// Only the other Packet's keys matter; its values are ignored.
			foreach (string k in keys.values.Keys)
				values.Remove(k);
			foreach (string k in keys.arrays.Keys)
				arrays.Remove(k);
		}

		public string[] ListValue()
		{
			string[] list = new string[values.Count];
			values.Keys.CopyTo(list, 0);
			return list;
		}

		// Typed getters

		public string GetString(string key) { return ToText(this[key]); }
		public string GetString(string key, int index) { return ToText(this[key, index]); }
		public int GetInt32(string key) { return ToInt32(this[key]); }
		public int GetInt32(string key, int index) { return ToInt32(this[key, index]); }
		/// <summary>
		/// Math.Round on a decimal rounds half to even, so 2.5 gives 2.
		/// </summary>
		public long GetInt64(string key) { return (long)Math.Round(ToDecimal(this[key])); }
		public decimal GetDecimal(string key) { return ToDecimal(this[key]); }
		public decimal GetDecimal(string key, int index) { return ToDecimal(this[key, index]); }
		public double GetDouble(string key, int index) { return (double)ToDecimal(this[key, index]); }
		public bool GetBoolean(string key) { return ToBoolean(this[key]); }
		public DateTime GetDateTime(string key) { return ToDateTime(this[key]); }
		public Packet GetPacket(string key) { return ToPacket(this[key]); }
		public Packet GetPacket(string key, int index) { return ToPacket(this[key, index]); }

		public byte[] GetFile(string key)
		{
			byte[] b = this[key] as byte[];
			return b == null ? new byte[0] : b;
		}

		/// <summary>
		/// Uses the invariant culture, so decimal 1.5 is always "1.5", and bools become
		/// "True"/"False", which ToBoolean reads back.
		/// </summary>
		private static string ToText(object v)
		{
			if (v == null)
				return string.Empty;
			if (v is string)
				return (string)v;
			if (v is bool)
				return ((bool)v) ? "True" : "False";
			if (v is IFormattable)
				return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
			string s = v.ToString();
			return s == null ? string.Empty : s;
		}

		private static decimal ToDecimal(object v)
		{
			if (v == null)
				return 0m;
			if (v is decimal)
				return (decimal)v;
			if (v is bool)
				return ((bool)v) ? 1m : 0m;
			try
			{
				// Non-string convertibles such as int or double go through Convert; a DateTime
				// throws InvalidCastException and a double beyond decimal's range throws
				// OverflowException, and both give 0. Strings and other objects fall through to
				// TextForm.GetDecimal.
				if (v is IConvertible && !(v is string))
					return Convert.ToDecimal(v, CultureInfo.InvariantCulture);
			}
			catch
			{
				return 0m;
			}
			return TextForm.GetDecimal(v.ToString());
		}

		private static int ToInt32(object v)
		{
			if (v is int)
				return (int)v;
			decimal d = ToDecimal(v);
			// Out of int range gives 0, not a clamped value; in range, rounding is half to even,
			// so 3.5 gives 4.
			if (d > int.MaxValue || d < int.MinValue)
				return 0;
			return (int)Math.Round(d);
		}

		private static bool ToBoolean(object v)
		{
			if (v == null)
				return false;
			if (v is bool)
				return (bool)v;
			if (v is string)
			{
				string s = ((string)v).Trim();
				// Only "true" in any case or "1" count after trimming; "yes" is false. Numbers and
				// other types are true when nonzero.
				return string.Compare(s, "True", true) == 0 || s == "1";
			}
			return ToDecimal(v) != 0m;
		}

		private static DateTime ToDateTime(object v)
		{
			if (v is DateTime)
				return (DateTime)v;
			DateTime d;
			// Only DateTime values and strings in invariant format convert; anything else, such as
			// a long, gives DateTime.MinValue.
			if (v is string && DateTime.TryParse((string)v, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
				return d;
			return DateTime.MinValue;
		}

		private static Packet ToPacket(object v)
		{
			Packet p = v as Packet;
			// A fresh Packet that is not stored, so changes made to it on a missing key are lost.
			return p == null ? new Packet() : p;
		}

		// XML form: <root Tag="…"><Value Name="key" [Index="i"] Type="…">text</Value>…</root>
		// Type is String (the default), Int32, Int64, Decimal, Double, Boolean, DateTime, Bytes
		// (base64), Null, or the class of a nested Packet (Packet, ProdProfile) whose element is
		// the only child.

		public string MarkupOut(string root)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(Write(doc, root));
			return doc.OuterXml;
		}

		public void MarkupIn(string xml, string root)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlElement e = doc.DocumentElement;
			// The root name is matched without regard to case. When the document element has
			// another name, the first descendant in document order with that name is used instead.
			if (string.Compare(e.Name, root, true) != 0)
			{
				e = null;
				foreach (XmlNode n in doc.DocumentElement.GetElementsByTagName("*"))
				{
					if (string.Compare(n.Name, root, true) == 0)
					{
						e = (XmlElement)n;
						break;
					}
				}
				if (e == null)
					throw new Exception("No element <" + root + "> in markup");
			}
			// Read does not clear first, so the markup merges over values already held.
			Read(e);
		}

		protected virtual XmlElement Write(XmlDocument doc, string root)
		{
			XmlElement e = doc.CreateElement(root);
			// Any tag is written as text and read back as a string.
			if (tag != null)
				e.SetAttribute("Tag", ToText(tag));
			foreach (KeyValuePair<string, object> v in values)
				e.AppendChild(WriteValue(doc, v.Key, -1, v.Value));
			foreach (KeyValuePair<string, SortedDictionary<int, object>> a in arrays)
				foreach (KeyValuePair<int, object> v in a.Value)
					e.AppendChild(WriteValue(doc, a.Key, v.Key, v.Value));
			return e;
		}

		protected virtual void Read(XmlElement e)
		{
			if (e.HasAttribute("Tag"))
				tag = e.GetAttribute("Tag");
			foreach (XmlNode n in e.ChildNodes)
			{
				XmlElement x = n as XmlElement;
				if (x == null)
					continue;
				// A malformed Index attribute makes int.Parse throw, and the whole MarkupIn call
				// fails.
				object v = ReadValue(x);
				if (x.HasAttribute("Index"))
					this[x.GetAttribute("Name"), int.Parse(x.GetAttribute("Index"), CultureInfo.InvariantCulture)] = v;
				else
					values[x.GetAttribute("Name")] = v;
			}
		}

		private static XmlElement WriteValue(XmlDocument doc, string key, int index, object v)
		{
			XmlElement e = doc.CreateElement("Value");
			e.SetAttribute("Name", key);
			if (index >= 0)
				e.SetAttribute("Index", index.ToString(CultureInfo.InvariantCulture));
			string type = "String";
			if (v == null)
				type = "Null";
			else if (v is Packet)
			{
				// The runtime class name becomes both the Type attribute and the nested element's
				// name, so ReadValue can rebuild the same subclass.
				type = v.GetType().Name;
				e.AppendChild(((Packet)v).Write(doc, type));
			}
			else if (v is byte[])
			{
				type = "Bytes";
				e.InnerText = Convert.ToBase64String((byte[])v);
			}
			else if (v is DateTime)
			{
				type = "DateTime";
				// The "o" round-trip format pairs with RoundtripKind in ReadValue, which keeps the
				// DateTime's Kind.
				e.InnerText = ((DateTime)v).ToString("o", CultureInfo.InvariantCulture);
			}
			else
			{
				// Other types fall back to String: a float 1.5f is written as "1.5" and read back
				// as a string.
				if (v is int || v is long || v is decimal || v is double || v is bool)
					type = v.GetType().Name;
				e.InnerText = ToText(v);
			}
			e.SetAttribute("Type", type);
			return e;
		}

		private static object ReadValue(XmlElement e)
		{
			string type = e.GetAttribute("Type");
			string s = e.InnerText;
			switch (type)
			{
			// A missing Type attribute reads as "", so the text comes back as a string.
			case "":
			case "String": return s;
			case "Null": return null;
			case "Int32": return int.Parse(s, CultureInfo.InvariantCulture);
			case "Int64": return long.Parse(s, CultureInfo.InvariantCulture);
			case "Decimal": return decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
			case "Double": return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
			case "Boolean": return ToBoolean(s);
			case "DateTime": return DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			case "Bytes": return Convert.FromBase64String(s);
			}
			// Only classes named in the Library namespace of this assembly that derive from Packet
			// are accepted; Activator needs a public parameterless constructor.
			Type t = typeof(Packet).Assembly.GetType("Library." + type);
			if (t == null || !typeof(Packet).IsAssignableFrom(t))
				throw new Exception("Unknown value type \"" + type + "\"");
			Packet p = (Packet)Activator.CreateInstance(t);
			foreach (XmlNode n in e.ChildNodes)
			{
				if (n is XmlElement)
				{
					// Only the first child element is read, and through the virtual Read, so
					// subclass overrides apply; an empty element gives an empty instance.
					p.Read((XmlElement)n);
					break;
				}
			}
			return p;
		}
	}
}
