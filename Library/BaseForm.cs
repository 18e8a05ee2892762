using System;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// Base of a product's main window. The host creates the form, may set DoAction, and calls DoForm.
	/// </summary>
	public abstract class BaseForm : Form
	{
		public string VNum;
		public string Comment;
		// Settings the form publishes to the host and to StartUp.Run
		public Packet Info;
		// Host callback, null when the host answers nothing
		public CallbackCredFormAction DoAction;
		private string r_path;

		public BaseForm()
		{
			VNum = String.Empty;
			Comment = String.Empty;
			Info = new Packet();
			DoAction = null;
			r_path = String.Empty;
		}

		/// <summary>
		/// Folder of the module, its containers and plug-ins, with a trailing separator.
		/// </summary>
		public string RPath
		{
			get
			{
				return r_path;
			}
			set
			{
				r_path = value;
			}
		}

		public abstract DialogResult DoForm(Form the_parent,
			BaseFormMode the_mode,
			Packet data_describe,
			Packet data_person,
			Packet data_in,
			Packet data_out,
			Packet data_optprint,
			Canvas my_canvas,
			System.Collections.ArrayList my_graphs,
			InitFile init_parent,
			ProxySetup proxy_setup,
			StateList the_states);
	}

	/// <summary>
	/// Three modes; the other names are the same values, so that load, edit, save and close agree.
	/// </summary>
	public enum BaseFormMode
	{
		// The full program: licence check, File menu, "Save changes?" on close
		PlugIn = 0,
		Store = PlugIn,
		Retrieve = PlugIn,
		INDIVIDUAL = PlugIn,
		// No case files: defaults are saved on close
		BizPlugin = 1,
		Normal = BizPlugin,
		Design = BizPlugin,
		COMPANY = BizPlugin,
		// Driven by a host through DoAction
		Updater = 2,
		Modal = Updater
	}

	/// <summary>
	/// Where modules run: here, or on the web service (every name but NoProxy).
	/// </summary>
	public enum ProxyMode
	{
		NoProxy = 0,
		Manual = 1,
		Remote = Manual,
		AT_ANGELS = Manual,
		In = Manual
	}
}
