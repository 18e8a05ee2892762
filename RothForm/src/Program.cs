using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Library;

namespace RothForm
{
	/// <summary>
	/// The host's part: a splash form, the main form in PlugIn mode, and on Ignore (File > Internet
	/// Update) the update the user asked for.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			Form splash = new Form();
			splash.Tag = "Splash";
			splash.Text = "Roth Conversion";
			splash.FormBorderStyle = FormBorderStyle.None;
			splash.StartPosition = FormStartPosition.CenterScreen;
			splash.ClientSize = new Size(320, 80);
			Label title = new Label();
			title.Text = "Roth Conversion\r\nLoading...";
			title.TextAlign = ContentAlignment.MiddleCenter;
			title.Dock = DockStyle.Fill;
			splash.Controls.Add(title);
			splash.Show();
			splash.Refresh();

			RothForm form = new RothForm();
			DialogResult result = form.DoForm(splash, BaseFormMode.PlugIn, new Packet(), new Packet(), new Packet(), new Packet(), new Packet(),
				new Canvas(), new ArrayList(), new InitFile(), null, null);
			if (result == DialogResult.Ignore)
			{
				InternetUpdate(splash, form);
			}
			form.Dispose();
			splash.Dispose();
		}

		/// <summary>
		/// The update the user asked for, for the copy the stored registration names; a failure
		/// shows the service's message and its fixes.
		/// </summary>
		public static void InternetUpdate(Form parent, RothForm form)
		{
			string gate = form.Info.GetString("ServiceGate");
			string build = form.Info.GetString("UpdateBuild");
			CredRecord rec = new CredRecord();
			rec.MarkupIn(Credential.RegistryGet(gate, build, "Credential"));
			try
			{
				string fresh = AppUpdate.Invoke(parent, new ProxySetup(), form.Info.GetString("ServiceURL"), form.Info.GetInt32("ServiceTimeout"),
					gate, form.Info.GetString("ServiceKey"), build, form.RPath, rec.guid);
				if (rec.MarkupIn(fresh))
				{
					Credential.RegistryPut(gate, build, rec);
				}
				AppUpdate.LastSet(gate, build, DateTime.Now.Ticks);
			}
			catch (Exception e)
			{
				if (new AppUpdateErr(String.Empty, String.Empty, rec.code).Message(parent, e.Message) == AppUpdateErrFix.Rechange)
				{
					Credential.Unregister(gate, build);
					Process.Start(Application.ExecutablePath);
				}
			}
		}
	}
}
