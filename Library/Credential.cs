using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace Library
{
	/// <summary>
	/// Host callback: a command in, an answer (or null) out.
	/// </summary>
	public delegate object CallbackCredFormAction(string command);

	/// <summary>
	/// The licence check. Registrations are kept per gate and build in the registry (Mono keeps a
	/// registry of its own) and come only from the web service.
	/// </summary>
	public static class Credential
	{
		/// <summary>
		/// OK when a stored registration is in date (and, with validate, confirmed by the service),
		/// while trial days are left and the user continues the trial, or when the service accepts
		/// the activation entered in the registration form. Cancel when the user cancels the form.
		/// Throws with the reason (the service's message) otherwise.
		/// </summary>
		public static DialogResult Register(string url, int timeout, string gate, string key, string build,
			string name_database, string name_table, bool validate, string rpath, string form_name,
			Form parent, CredRecord rec, int trial_days, InitFile init, ProxySetup proxy, StateList states,
			CallbackCredFormAction action)
		{
			// Stored registration
			if (rec.MarkupIn(RegistryGet(gate, build, "Credential")) && rec.InDate(DateTime.Today))
			{
				if (validate)
				{
					NameValueCollection ask = Request("Validate", gate, key, build, name_database, name_table);
					ask["Code"] = rec.code;
					ask["Guid"] = rec.guid;
					Accept(gate, build, rec, ServiceCall.Post(url, timeout, proxy, ask));
				}
				return DialogResult.OK;
			}
			rec.ClearData();
			// Trial days left; a clock set back before the first start ends the trial
			int days_left = 0;
			if (trial_days > 0)
			{
				DateTime start;
				if (!DateTime.TryParseExact(RegistryGet(gate, build, "TrialStart"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
				{
					start = DateTime.Today;
					RegistrySet(gate, build, "TrialStart", start.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
				}
				int used = (DateTime.Today - start).Days;
				days_left = used < 0 ? 0 : Math.Max(0, trial_days - used);
			}
			// Registration form
			Type form_type = typeof(Credential).Assembly.GetType("Library." + form_name, false, true);
			if (form_type == null || !typeof(FormCredential).IsAssignableFrom(form_type))
			{
				throw new Exception("Cannot find the registration form \"" + form_name + "\".");
			}
			float grow = 1.0f;
			if (action != null)
			{
				object size = action("GetFontSize");
				if (size is int)
				{
					grow = FontSize.Factor((int)size);
				}
			}
			FormCredential form = (FormCredential)Activator.CreateInstance(form_type, new object[] { rec, states, days_left, grow });
			form.Init.Parent = init;
			DialogResult answer = form.ShowDialog(parent);
			string code = form.Code;
			Hashtable entered = form.Entered;
			form.Dispose();
			if (answer == DialogResult.Ignore && days_left > 0)
			{
				return DialogResult.OK;
			}
			if (answer != DialogResult.OK)
			{
				return DialogResult.Cancel;
			}
			// Activation: the service decides
			NameValueCollection fields = Request("Register", gate, key, build, name_database, name_table);
			fields["Code"] = code;
			foreach (DictionaryEntry entry in entered)
			{
				fields["Data." + entry.Key] = (string)entry.Value;
			}
			Accept(gate, build, rec, ServiceCall.Post(url, timeout, proxy, fields));
			return DialogResult.OK;
		}

		public static void Unregister(string gate, string build)
		{
			using (RegistryKey reg = Registry.CurrentUser.CreateSubKey(KeyName(gate, build)))
			{
				reg.DeleteValue("Credential", false);
			}
		}

		public static void RegistryPut(string gate, string build, CredRecord rec)
		{
			RegistrySet(gate, build, "Credential", rec.MarkupOut());
		}

		public static string RegistryGet(string gate, string build, string name)
		{
			using (RegistryKey reg = Registry.CurrentUser.OpenSubKey(KeyName(gate, build)))
			{
				object value = reg == null ? null : reg.GetValue(name);
				return value == null ? String.Empty : value.ToString();
			}
		}

		internal static void RegistrySet(string gate, string build, string name, string value)
		{
			using (RegistryKey reg = Registry.CurrentUser.CreateSubKey(KeyName(gate, build)))
			{
				reg.SetValue(name, value);
			}
		}

		private static string KeyName(string gate, string build)
		{
			return "Software\\" + gate + "\\" + build;
		}

		private static NameValueCollection Request(string what, string gate, string key, string build, string name_database, string name_table)
		{
			NameValueCollection fields = new NameValueCollection();
			fields["Action"] = what;
			fields["Gate"] = gate;
			fields["Key"] = key;
			fields["Build"] = build;
			fields["Database"] = name_database;
			fields["Table"] = name_table;
			return fields;
		}

		private static void Accept(string gate, string build, CredRecord rec, string markup)
		{
			if (!rec.MarkupIn(markup) || !rec.InDate(DateTime.Today))
			{
				throw new Exception("The service's answer holds no registration in date.");
			}
			RegistryPut(gate, build, rec);
		}
	}

	/// <summary>
	/// One call to the web service: the fields are posted form-encoded, the answer is
	/// &lt;Answer Status="OK"&gt;content&lt;/Answer&gt; or &lt;Answer Status="..."&gt;message&lt;/Answer&gt;.
	/// </summary>
	internal static class ServiceCall
	{
		/// <summary>
		/// Returns the content of an OK answer; throws with the service's message otherwise.
		/// </summary>
		internal static string Post(string url, int timeout, ProxySetup proxy, NameValueCollection fields)
		{
			StringBuilder body = new StringBuilder();
			foreach (string name in fields.Keys)
			{
				if (body.Length > 0)
				{
					body.Append('&');
				}
				body.Append(WebUtility.UrlEncode(name)).Append('=').Append(WebUtility.UrlEncode(fields[name] == null ? String.Empty : fields[name]));
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body.ToString());
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = "POST";
			request.Timeout = timeout;
			request.ReadWriteTimeout = timeout;
			request.ContentType = "application/x-www-form-urlencoded";
			request.ContentLength = bytes.Length;
			if (proxy != null)
			{
				proxy.Apply(request);
			}
			using (Stream out_stream = request.GetRequestStream())
			{
				out_stream.Write(bytes, 0, bytes.Length);
			}
			string text;
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				text = reader.ReadToEnd();
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(text);
			XmlElement answer = doc.DocumentElement;
			if (answer.Name != "Answer")
			{
				throw new Exception("The service gave no answer.");
			}
			if (answer.GetAttribute("Status") != "OK")
			{
				throw new Exception(answer.InnerText);
			}
			return answer.InnerXml;
		}
	}

	/// <summary>
	/// A registration: activation code, dates (yyyy-MM-dd), the copy's guid and the agent fields
	/// it fills. Markup: &lt;Credential Code="" DateOn="" DateOff="" Guid=""&gt;&lt;Data Name=""&gt;value&lt;/Data&gt;...&lt;/Credential&gt;
	/// </summary>
	public class CredRecord
	{
		public string code;
		public string date_on;
		public string date_off;
		public string guid;
		public Hashtable data;
		private ArrayList fields;

		public CredRecord()
		{
			data = new Hashtable(StringComparer.OrdinalIgnoreCase);
			fields = new ArrayList();
			Clear();
		}

		public void Clear()
		{
			ClearData();
			fields.Clear();
		}

		/// <summary>
		/// Sets the fields a registration fills, a list separated by ',' or ';'.
		/// </summary>
		public void Parse(string field_list)
		{
			fields.Clear();
			foreach (string part in field_list.Split(',', ';'))
			{
				if (part.Trim().Length > 0)
				{
					fields.Add(part.Trim());
				}
			}
		}

		public bool HasData(string name)
		{
			return GetData(name).Length > 0;
		}

		public string GetData(string name)
		{
			string value = (string)data[name];
			return value == null ? String.Empty : value;
		}

		/// <summary>
		/// Takes the registration from the markup; false (record unchanged) when it is not one.
		/// </summary>
		public bool MarkupIn(string xml)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(xml);
			}
			catch (XmlException)
			{
				return false;
			}
			XmlElement root = doc.DocumentElement;
			if (root.Name != "Credential")
			{
				return false;
			}
			ClearData();
			code = root.GetAttribute("Code");
			date_on = root.GetAttribute("DateOn");
			date_off = root.GetAttribute("DateOff");
			guid = root.GetAttribute("Guid");
			foreach (XmlNode node in root.ChildNodes)
			{
				XmlElement item = node as XmlElement;
				if (item != null && item.Name == "Data" && item.GetAttribute("Name").Length > 0)
				{
					data[item.GetAttribute("Name")] = item.InnerText;
				}
			}
			return true;
		}

		internal string MarkupOut()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("Credential");
			root.SetAttribute("Code", code);
			root.SetAttribute("DateOn", date_on);
			root.SetAttribute("DateOff", date_off);
			root.SetAttribute("Guid", guid);
			foreach (DictionaryEntry entry in data)
			{
				XmlElement item = doc.CreateElement("Data");
				item.SetAttribute("Name", (string)entry.Key);
				item.InnerText = (string)entry.Value;
				root.AppendChild(item);
			}
			doc.AppendChild(root);
			return doc.OuterXml;
		}

		internal string[] Fields
		{
			get
			{
				return (string[])fields.ToArray(typeof(string));
			}
		}

		internal void ClearData()
		{
			code = String.Empty;
			date_on = String.Empty;
			date_off = String.Empty;
			guid = String.Empty;
			data.Clear();
		}

		/// <summary>
		/// True when both dates are set and the day lies between them.
		/// </summary>
		internal bool InDate(DateTime day)
		{
			DateTime on, off;
			return DateTime.TryParseExact(date_on, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out on)
				&& DateTime.TryParseExact(date_off, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out off)
				&& on <= day && day <= off;
		}
	}

	public enum CredRegErrFix
	{
		None = 0,
		// Drop the registration and start a fresh copy
		Rechange,
		// Run the internet update
		Connect
	}

	/// <summary>
	/// The dialog shown when the licence check fails, offering its fixes.
	/// </summary>
	public class CredRegErr
	{
		private string head;
		private string body;
		private string code;

		public CredRegErr(string err_head, string err_body, string err_code)
		{
			head = err_head;
			body = err_body;
			code = err_code;
		}

		public CredRegErrFix Message(Form parent, string error)
		{
			switch (FormChoice.Ask(parent, head.Length > 0 ? head : "Registration",
				body.Length > 0 ? body : "The program could not be registered.", error, code,
				new string[] { "Change Registration", "Internet Update", "Close" }))
			{
				case 0:
					return CredRegErrFix.Rechange;
				case 1:
					return CredRegErrFix.Connect;
			}
			return CredRegErrFix.None;
		}
	}

	/// <summary>
	/// A modal message with a row of choices; Ask gives the index of the one pressed (the last
	/// one when the window is closed).
	/// </summary>
	internal class FormChoice : Form
	{
		private int chosen;

		private FormChoice(string head, string body, string error, string code, string[] choices)
		{
			Name = "FormChoice";
			Text = head;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			chosen = choices.Length - 1;
			Label message = new Label();
			message.Name = "LabelMessage";
			message.Text = body + "\r\n\r\n" + error + (code.Length > 0 ? "\r\n\r\nActivation Code: " + code : String.Empty);
			message.Bounds = new Rectangle(12, 12, 136 * choices.Length, 96);
			Controls.Add(message);
			for (int i = 0; i < choices.Length; i++)
			{
				Button push = new Button();
				push.Name = "Push" + i;
				push.Text = choices[i];
				push.Tag = i;
				push.Bounds = new Rectangle(12 + 136 * i, 116, 128, 24);
				push.Click += new EventHandler(Push_Click);
				Controls.Add(push);
			}
			ClientSize = new Size(16 + 136 * choices.Length, 152);
		}

		private void Push_Click(object sender, EventArgs e)
		{
			chosen = (int)((Button)sender).Tag;
			Close();
		}

		internal static int Ask(Form parent, string head, string body, string error, string code, string[] choices)
		{
			using (FormChoice form = new FormChoice(head, body, error, code, choices))
			{
				form.ShowDialog(parent);
				return form.chosen;
			}
		}
	}
}
