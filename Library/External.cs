using System;

namespace Library
{
	/// <summary>
	/// Base of a presentation module, named in a .NETPresent and loaded by FormShow from
	/// RPath + name + ".dll" (class name.name). The show calls DoModule with its data bank and
	/// "Setup" before its first page, and with "End" when its output is made after OK.
	/// </summary>
	public abstract class External
	{
		public string VNum = "";
		public string Comment = "";
		public string RPath = "";

		public abstract void DoModule(Packet DataBank, string Action);
	}
}
