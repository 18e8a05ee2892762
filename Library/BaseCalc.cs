namespace Library
{
	using System.Windows.Forms;

	/// <summary>
	/// Base of every calculation module. A module reads DataPerson and DataIn, writes DataOut and
	/// catches its own errors, so nothing leaves DoCalc.
	/// </summary>
	public abstract class BaseCalc
	{
		private string vnum = string.Empty;
		private string comment = string.Empty;
		private string rpath = string.Empty;

		public string VNum
		{
			get { return vnum; }
			set { vnum = value; }
		}

		public string Comment
		{
			get { return comment; }
			set { comment = value; }
		}

		public string RPath
		{
			get { return rpath; }
			set { rpath = value; }
		}

		public abstract void DoCalc(Packet DataPerson, Packet DataIn, Packet DataOut, string Action);
	}

	/// <summary>
	/// Loads a calculation module by name: the assembly rpath + lib + ".dll", class lib.lib.
	/// </summary>
	public class BaseCalcLoad
	{
		public static void Invoke(string rpath, string lib, Packet DataPerson, Packet DataIn, Packet DataOut, string Action)
		{
			BaseCalc calc = (BaseCalc)Module.Load(rpath, lib);
			calc.DoCalc(DataPerson, DataIn, DataOut, Action);
		}

		/// <summary>The same call run by the remote service.</summary>
		public static void Service(Form owner, ProxySetup proxy, string url, int timeout, string gate, string key, string lib, Packet DataPerson, Packet DataIn, Packet DataOut, string Action)
		{
			ServiceModule.Calc(owner, proxy, url, timeout, gate, key, lib, DataPerson, DataIn, DataOut, Action);
		}
	}
}
