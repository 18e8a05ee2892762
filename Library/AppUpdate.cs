using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
	public enum UpdateAction
	{
		// Nothing to do now
		None = 0,
		Never,
		Ask
	}

	public enum AppUpdateErrFix
	{
		None = 0,
		// Drop the registration and start a fresh copy
		Rechange
	}

	/// <summary>
	/// Internet update: when to ask for it, the asking, and the update itself from the web service.
	/// </summary>
	public static class AppUpdate
	{
		/// <summary>
		/// Ticks of the last update; -1 when none is stored.
		/// </summary>
		public static long LastGet(string gate, string build)
		{
			long last;
			if (!Int64.TryParse(Credential.RegistryGet(gate, build, "UpdateLast"), out last))
			{
				last = -1;
			}
			return last;
		}

		public static void LastSet(string gate, string build, long last)
		{
			Credential.RegistrySet(gate, build, "UpdateLast", last.ToString());
		}

		/// <summary>
		/// Never for last -1 (no update for this copy); Ask for last 0 (ask now) or when the
		/// delay's DayCount days have passed since the update at last; None before that. next
		/// tells the day the update is due ("" with Never).
		/// </summary>
		public static UpdateAction UpdateTest(string delay, long last, out string next)
		{
			next = String.Empty;
			if (last < 0)
			{
				return UpdateAction.Never;
			}
			InitFile settings = new InitFile();
			settings.FileText(delay);
			DateTime due = last == 0 ? DateTime.Today : new DateTime(last).AddDays(settings.GetInt32("DayCount"));
			next = "Next internet update: " + due.ToShortDateString();
			return due <= DateTime.Now ? UpdateAction.Ask : UpdateAction.None;
		}

		/// <summary>
		/// Yes to update now. automatic: asked at the start because the update is due.
		/// </summary>
		public static DialogResult UpdateAsk(Form parent, float factor, ProxySetup proxy, bool automatic)
		{
			using (FormUpdateAsk form = new FormUpdateAsk(factor, automatic))
			{
				return form.ShowDialog(parent);
			}
		}

		/// <summary>
		/// Asks the service for the update of this build (a copy the service has not registered is
		/// refused: the exception carries the service's message), puts its files into rpath and
		/// returns the refreshed registration ("" when the answer has none). The answer:
		/// &lt;Update&gt;&lt;File Name="..."&gt;base64&lt;/File&gt;...&lt;Credential .../&gt;&lt;/Update&gt;
		/// </summary>
		public static string Invoke(Form parent, ProxySetup proxy, string url, int timeout, string gate, string key, string build, string rpath, string guid)
		{
			NameValueCollection fields = new NameValueCollection();
			fields["Action"] = "Update";
			fields["Gate"] = gate;
			fields["Key"] = key;
			fields["Build"] = build;
			fields["Guid"] = guid;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(ServiceCall.Post(url, timeout, proxy, fields));
			foreach (XmlElement file in doc.DocumentElement.SelectNodes("File"))
			{
				// A file in use can be renamed, not overwritten: the old one moves aside
				string path = Path.Combine(rpath, Path.GetFileName(file.GetAttribute("Name")));
				File.WriteAllBytes(path + ".new", Convert.FromBase64String(file.InnerText));
				if (File.Exists(path))
				{
					File.Delete(path + ".old");
					File.Move(path, path + ".old");
				}
				File.Move(path + ".new", path);
			}
			XmlNode fresh = doc.DocumentElement.SelectSingleNode("Credential");
			return fresh == null ? String.Empty : fresh.OuterXml;
		}
	}

	/// <summary>
	/// The question whether to update now: Yes or No.
	/// </summary>
	internal class FormUpdateAsk : Form
	{
		internal FormUpdateAsk(float factor, bool automatic)
		{
			Name = "FormUpdateAsk";
			Text = "Internet Update";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Font = new Font(Font.FontFamily, Font.Size * factor);
			Label message = new Label();
			message.Name = "LabelMessage";
			message.Text = automatic
				? "The program is due for its update. Connect to the internet and update it now?\r\n\r\nNo closes the program."
				: "Connect to the internet and update the program now?\r\n\r\nThe program closes for the update.";
			message.Bounds = new Rectangle(Grow(12, factor), Grow(12, factor), Grow(320, factor), Grow(64, factor));
			Controls.Add(message);
			Button yes = new Button();
			yes.Name = "PushYes";
			yes.Text = "Yes";
			yes.DialogResult = DialogResult.Yes;
			yes.Bounds = new Rectangle(Grow(164, factor), Grow(84, factor), Grow(80, factor), Grow(24, factor));
			Controls.Add(yes);
			Button no = new Button();
			no.Name = "PushNo";
			no.Text = "No";
			no.DialogResult = DialogResult.No;
			no.Bounds = new Rectangle(Grow(252, factor), Grow(84, factor), Grow(80, factor), Grow(24, factor));
			Controls.Add(no);
			AcceptButton = yes;
			CancelButton = no;
			ClientSize = new Size(Grow(344, factor), Grow(120, factor));
		}

		private static int Grow(int size, float factor)
		{
			return (int)(size * factor);
		}
	}

	/// <summary>
	/// The dialog shown when an update fails.
	/// </summary>
	public class AppUpdateErr
	{
		private string head;
		private string body;
		private string code;

		public AppUpdateErr(string err_head, string err_body, string err_code)
		{
			head = err_head;
			body = err_body;
			code = err_code;
		}

		public AppUpdateErrFix Message(Form parent, string error)
		{
			int chosen = FormChoice.Ask(parent, head.Length > 0 ? head : "Internet Update",
				body.Length > 0 ? body : "The program could not be updated.", error, code,
				new string[] { "Change Registration", "Close" });
			return chosen == 0 ? AppUpdateErrFix.Rechange : AppUpdateErrFix.None;
		}
	}

	/// <summary>
	/// The tasks of a build's first start on this machine.
	/// </summary>
	public static class StartUp
	{
		/// <summary>
		/// True on the first start of the build that info names (ServiceGate, UpdateBuild): the
		/// day of that start is kept in the registry beside the build's registration.
		/// </summary>
		public static bool Run(Form parent, string rpath, Packet info, InitFile init)
		{
			string gate = info.GetString("ServiceGate");
			string build = info.GetString("UpdateBuild");
			if (Credential.RegistryGet(gate, build, "StartUp").Length > 0)
			{
				return false;
			}
			Credential.RegistrySet(gate, build, "StartUp", DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			return true;
		}
	}
}
