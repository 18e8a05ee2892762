using System;
using System.Windows.Forms;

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
	/// Internet update. Only the stored last-update time works yet: no update is tested, asked
	/// for or run (issue 10).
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

		public static UpdateAction UpdateTest(string delay, long last, out string next)
		{
			next = String.Empty;
			return UpdateAction.None;
		}

		public static DialogResult UpdateAsk(Form parent, float factor, ProxySetup proxy, bool automatic)
		{
			return DialogResult.No;
		}

		public static string Invoke(Form parent, ProxySetup proxy, string url, int timeout, string gate, string key, string build, string rpath, string guid)
		{
			throw new Exception("Internet update is not available.");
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
	/// First-run tasks of an install (issue 10): none yet.
	/// </summary>
	public static class StartUp
	{
		public static bool Run(Form parent, string rpath, Packet info, InitFile init)
		{
			return false;
		}
	}
}
