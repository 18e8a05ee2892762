using System;
using System.Collections;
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
				string gate = form.Info.GetString("ServiceGate");
				string build = form.Info.GetString("UpdateBuild");
				try
				{
					string fresh = AppUpdate.Invoke(splash, new ProxySetup(), form.Info.GetString("ServiceURL"), form.Info.GetInt32("ServiceTimeout"),
						gate, form.Info.GetString("ServiceKey"), build, form.RPath, String.Empty);
					CredRecord rec = new CredRecord();
					if (rec.MarkupIn(fresh))
					{
						Credential.RegistryPut(gate, build, rec);
					}
					AppUpdate.LastSet(gate, build, DateTime.Now.Ticks);
				}
				catch (Exception e)
				{
					new AppUpdateErr(String.Empty, String.Empty, String.Empty).Message(splash, e.Message);
				}
			}
			form.Dispose();
			splash.Dispose();
		}
	}
}
