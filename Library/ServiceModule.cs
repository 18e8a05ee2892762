using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Xml;

// ServiceStub, the web service run on this machine, writes its Graph answers with GraphOut.
[assembly: InternalsVisibleTo("ServiceStub")]

namespace Library
{
	/// <summary>
	/// The modules run by the web service (BaseCalcLoad.Service, BaseGraphLoad.Service,
	/// BasePrintLoad.Service). The request is a POST of form fields: Action (Calc, Graph or Print),
	/// Gate, Key, Module, Do (the calc's action), Format and Resolution (the pages of a print) and
	/// the packets Person, In, Out and Option in Packet markup. The answer is
	/// &lt;Answer Status="OK"&gt;result&lt;/Answer&gt;, the result being the calc's DataOut
	/// (&lt;Out&gt;), the Graph's state (&lt;Graph&gt;) or the pages (&lt;Pages&gt;: Page[i] the
	/// image, Width[i] and Height[i] its size in twips); any other Status comes with the service's
	/// message. A call that fails (no answer within the timeout, a refusal, the module's own error)
	/// is shown over the owner and leaves the result empty.
	/// </summary>
	internal static class ServiceModule
	{
		internal static void Calc(Form owner, ProxySetup proxy, string url, int timeout, string gate, string key, string lib,
			Packet DataPerson, Packet DataIn, Packet DataOut, string Action)
		{
			NameValueCollection fields = Fields("Calc", gate, key, lib, DataPerson, DataIn, null, null);
			fields["Do"] = Action;
			DataOut.Reset();
			string answer = Call(owner, proxy, url, timeout, fields);
			if (answer != null)
			{
				DataOut.MarkupIn(answer, "Out");
			}
		}

		internal static void Draw(Form owner, ProxySetup proxy, string url, int timeout, string gate, string key, string lib,
			Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Graph TheGraph)
		{
			string answer = Call(owner, proxy, url, timeout, Fields("Graph", gate, key, lib, DataPerson, DataIn, DataOut, DataOption));
			TheGraph.Reset();
			if (answer != null)
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(answer);
				FieldsIn(doc.DocumentElement, TheGraph);
			}
		}

		internal static void Print(Form owner, ProxySetup proxy, string url, int timeout, string gate, string key, string lib, string format,
			Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Canvas C)
		{
			NameValueCollection fields = Fields("Print", gate, key, lib, DataPerson, DataIn, DataOut, DataOption);
			fields["Format"] = format;
			fields["Resolution"] = C.DrawResolution.ToString(CultureInfo.InvariantCulture);
			string answer = Call(owner, proxy, url, timeout, fields);
			if (answer == null)
			{
				return;
			}
			Packet pages = new Packet();
			pages.MarkupIn(answer, "Pages");
			// Each page one image over the whole page, as the service drew it
			string file = Path.GetTempFileName();
			for (int i = 0; i < pages.SizeArray("Page"); i++)
			{
				File.WriteAllBytes(file, (byte[])pages["Page", i]);
				int w = pages.GetInt32("Width", i);
				int h = pages.GetInt32("Height", i);
				C.Paper = new Size(w, h);
				C.PageNumber = i + 1;
				C.CursorY = C.MarginTop;
				C.PutText("{Image,0,0," + w + "," + h + "," + CanvasEscape.Out(file) + ",false}");
				C.NewParagraph();
			}
			File.Delete(file);
		}

		private static NameValueCollection Fields(string action, string gate, string key, string lib, Packet person, Packet data_in, Packet data_out, Packet option)
		{
			NameValueCollection fields = new NameValueCollection();
			fields["Action"] = action;
			fields["Gate"] = gate;
			fields["Key"] = key;
			fields["Module"] = lib;
			fields["Person"] = person.MarkupOut("Person");
			fields["In"] = data_in.MarkupOut("In");
			if (data_out != null)
			{
				fields["Out"] = data_out.MarkupOut("Out");
				fields["Option"] = option.MarkupOut("Option");
			}
			return fields;
		}

		// The content of the service's OK answer; null once the failure is shown.
		private static string Call(Form owner, ProxySetup proxy, string url, int timeout, NameValueCollection fields)
		{
			try
			{
				return ServiceCall.Post(url, timeout, proxy, fields);
			}
			catch (Exception e)
			{
				MessageBox.Show(owner, e.Message, "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}
		}

		/// <summary>
		/// A Graph's state as the service sends it back: every field (series, columns, rows,
		/// titles, colours, places) but the Tag, which stays with the caller's Graph.
		/// </summary>
		internal static string GraphOut(Graph g)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(FieldsOut(doc, "Graph", g));
			return doc.OuterXml;
		}

		private static FieldInfo[] FieldList(Type t)
		{
			ArrayList list = new ArrayList();
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.FieldType != typeof(object))
				{
					list.Add(f);
				}
			}
			return (FieldInfo[])list.ToArray(typeof(FieldInfo));
		}

		private static XmlElement FieldsOut(XmlDocument doc, string name, object o)
		{
			XmlElement e = doc.CreateElement(name);
			e.SetAttribute("Type", o.GetType().Name);
			foreach (FieldInfo f in FieldList(o.GetType()))
			{
				XmlElement v = ValueOut(doc, "Field", f.GetValue(o));
				v.SetAttribute("Name", f.Name);
				e.AppendChild(v);
			}
			return e;
		}

		private static XmlElement ValueOut(XmlDocument doc, string name, object v)
		{
			if (v != null && !(v is string) && !v.GetType().IsPrimitive && !(v is Color) && !(v is IList))
			{
				return FieldsOut(doc, name, v);
			}
			XmlElement e = doc.CreateElement(name);
			if (v == null)
			{
				e.SetAttribute("Null", "true");
			}
			else if (v is IList)
			{
				foreach (object item in (IList)v)
				{
					e.AppendChild(ValueOut(doc, "Item", item));
				}
			}
			else if (v is Color)
			{
				e.InnerText = ((Color)v).ToArgb().ToString(CultureInfo.InvariantCulture);
			}
			else if (v is double || v is float)
			{
				e.InnerText = ((IFormattable)v).ToString("R", CultureInfo.InvariantCulture);
			}
			else
			{
				e.InnerText = Convert.ToString(v, CultureInfo.InvariantCulture);
			}
			return e;
		}

		private static void FieldsIn(XmlElement e, object o)
		{
			foreach (XmlElement v in e.SelectNodes("Field"))
			{
				FieldInfo f = o.GetType().GetField(v.GetAttribute("Name"), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				f.SetValue(o, ValueIn(v, f.FieldType));
			}
		}

		private static object ValueIn(XmlElement e, Type t)
		{
			if (e.HasAttribute("Null"))
			{
				return null;
			}
			if (t == typeof(Color))
			{
				return Color.FromArgb(Int32.Parse(e.InnerText, CultureInfo.InvariantCulture));
			}
			XmlNodeList items = e.SelectNodes("Item");
			if (t.IsArray)
			{
				Array a = Array.CreateInstance(t.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++)
				{
					a.SetValue(ValueIn((XmlElement)items[i], t.GetElementType()), i);
				}
				return a;
			}
			if (t == typeof(ArrayList))
			{
				ArrayList list = new ArrayList();
				foreach (XmlElement item in items)
				{
					list.Add(ValueIn(item, typeof(Graph).GetNestedType(item.GetAttribute("Type"), BindingFlags.NonPublic)));
				}
				return list;
			}
			if (e.HasAttribute("Type"))
			{
				object o = FormatterServices.GetUninitializedObject(t);
				FieldsIn(e, o);
				return o;
			}
			return Convert.ChangeType(e.InnerText, t, CultureInfo.InvariantCulture);
		}
	}
}
