namespace Library
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;

	/// <summary>
	/// Product database: records of values under dotted keys. A record is a key segment
	/// Kind(Index), e.g. "Product(12).Name". Keys are read relative to Root ("" = the top).
	/// A segment Kind() stands for the record named by the value of Kind: with
	/// "Product(12).Company" = "3", "Product(12).Company().Name" reads "Product(12).Company(3).Name",
	/// or "Company(3).Name" when the product holds no such record.
	///
	/// Markup read by MarkupIn (under the root element, e.g. "Profile"):
	///   &lt;Product Index="12"&gt;                       record Product(12); its key Index = "12"
	///     &lt;Name&gt;Fixed 7&lt;/Name&gt;                  value (Type as in Packet markup: String by
	///     &lt;DateOn Type="DateTime"&gt;2009-01-01&lt;/DateOn&gt;  default, Int32, Decimal, Boolean, DateTime)
	///     &lt;Surr Index="1" Type="Decimal"&gt;7&lt;/Surr&gt;   indexed value, key "Surr(1)"
	///     &lt;Company Index="3"&gt;&lt;Name&gt;…&lt;/Name&gt;&lt;/Company&gt;  nested record; sets the product's Company = "3"
	///   &lt;/Product&gt;
	/// An element with child elements and no Index is a group: its children go under its name.
	/// </summary>
	public class ProdProfile : Packet
	{
		private string root = string.Empty;

		public ProdProfile()
		{
		}

		public string Root
		{
			get { return root; }
			set { root = value == null ? string.Empty : value; }
		}

		public override void Reset()
		{
			base.Reset();
			root = string.Empty;
		}

		public override object this[string key]
		{
			get { return base[Resolve(key)]; }
			set { base[Resolve(key)] = value; }
		}

		public object GetData(string key)
		{
			return this[key];
		}

		public void SetData(string key, object value)
		{
			this[key] = value;
		}

		/// <summary>Roots of the records directly under root (relative to Root), as full keys.</summary>
		public string[] ListRecord(string root)
		{
			string path = Resolve(root);
			string head = path.Length > 0 ? path + "." : string.Empty;
			ArrayList list = new ArrayList();
			foreach (string key in ListValue())
			{
				if (key.Length <= head.Length || string.Compare(key, 0, head, 0, head.Length, true) != 0)
					continue;
				string rest = key.Substring(head.Length);
				int dot = rest.IndexOf('.');
				if (dot < 0)
					continue;
				string segment = rest.Substring(0, dot);
				if (!segment.EndsWith(")") || segment.IndexOf('(') <= 0)
					continue;
				string record = head + segment;
				bool found = false;
				foreach (string r in list)
					found |= string.Compare(r, record, true) == 0;
				if (!found)
					list.Add(record);
			}
			return (string[])list.ToArray(typeof(string));
		}

		/// <summary>Removes the record at key (relative to Root; "" = the record at Root).</summary>
		public void DropRecord(string key)
		{
			string path = Resolve(key);
			string head = path + ".";
			foreach (string k in ListValue())
			{
				if (string.Compare(k, path, true) == 0 || (k.Length > head.Length && string.Compare(k, 0, head, 0, head.Length, true) == 0))
					DropValue(k);
			}
		}

		public new void MarkupIn(string xml, string root)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlElement e = doc.DocumentElement;
			if (string.Compare(e.Name, root, true) != 0)
			{
				XmlNodeList found = e.GetElementsByTagName(root);
				if (found.Count == 0)
					throw new Exception("No element <" + root + "> in markup");
				e = (XmlElement)found[0];
			}
			ReadRecord(e, string.Empty);
		}

		private void ReadRecord(XmlElement e, string path)
		{
			foreach (XmlNode n in e.ChildNodes)
			{
				XmlElement x = n as XmlElement;
				if (x == null)
					continue;
				string name = x.Name;
				bool leaf = true;
				foreach (XmlNode c in x.ChildNodes)
					leaf &= !(c is XmlElement);
				if (x.HasAttribute("Index"))
				{
					string index = x.GetAttribute("Index");
					name += "(" + index + ")";
					if (!leaf)
					{
						base[path + name + ".Index"] = index;
						if (path.Length > 0)
							base[path + x.Name] = index;
					}
				}
				if (leaf)
					base[path + name] = ReadLeaf(x);
				else
					ReadRecord(x, path + name + ".");
			}
		}

		private static object ReadLeaf(XmlElement x)
		{
			string s = x.InnerText.Trim();
			switch (x.GetAttribute("Type"))
			{
			case "Int32": return int.Parse(s, CultureInfo.InvariantCulture);
			case "Decimal": return decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
			case "Boolean": return string.Compare(s, "True", true) == 0 || s == "1";
			case "DateTime": return DateTime.Parse(s, CultureInfo.InvariantCulture);
			}
			return s;
		}

		/// <summary>Full key: Root prefixed, Kind() segments resolved.</summary>
		private string Resolve(string key)
		{
			string path = root.Length == 0 ? key : (key.Length == 0 ? root : root + "." + key);
			if (path.IndexOf("()") < 0)
				return path;
			string[] part = path.Split('.');
			string done = string.Empty;
			for (int i = 0; i < part.Length; i++)
			{
				string s = part[i];
				if (s.EndsWith("()"))
				{
					string kind = s.Substring(0, s.Length - 2);
					s = kind + "(" + ToText(base[done + kind]) + ")";
					if (done.Length > 0 && !HasRecord(done + s))
						done = string.Empty;
				}
				done += s + (i < part.Length - 1 ? "." : string.Empty);
			}
			return done;
		}

		private bool HasRecord(string path)
		{
			string head = path + ".";
			foreach (string k in ListValue())
			{
				if (k.Length > head.Length && string.Compare(k, 0, head, 0, head.Length, true) == 0)
					return true;
			}
			return false;
		}

		private static string ToText(object v)
		{
			return v == null ? string.Empty : Convert.ToString(v, CultureInfo.InvariantCulture);
		}
	}
}
