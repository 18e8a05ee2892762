namespace Library
{
	using System.Windows.Forms;

	/// <summary>
	/// Base of every print module: DoPrint lays the printed output of the data onto a Canvas.
	/// </summary>
	public abstract class BasePrint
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

		public abstract void DoPrint(Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Canvas C);
	}

	/// <summary>
	/// Loads a print module by name: the assembly rpath + lib + ".dll", class lib.lib.
	/// </summary>
	public class BasePrintLoad
	{
		public static void Invoke(string rpath, string lib, Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Canvas C)
		{
			BasePrint print = (BasePrint)Module.Load(rpath, lib);
			print.DoPrint(DataPerson, DataIn, DataOut, DataOption, C);
		}

		public static void Service(Form owner, ProxySetup proxy, string url, int timeout, string gate, string key, string lib, string format,
			Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Canvas C)
		{
			ServiceModule.Print(owner, proxy, url, timeout, gate, key, lib, format, DataPerson, DataIn, DataOut, DataOption, C);
		}
	}
}
