using System;

namespace Library
{
	/// <summary>
	/// Base of a presentation module: the presentation calls DoModule with its data bank and
	/// an action ("Setup", "End").
	/// </summary>
	public abstract class External
	{
		public string VNum = "";
		public string Comment = "";
		public string RPath = "";

		public abstract void DoModule(Packet DataBank, string Action);
	}
}
