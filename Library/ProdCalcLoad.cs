namespace Library
{
	using System;

	/// <summary>
	/// Loads a product calculator by name, as BaseCalcLoad does. The calculator is a BaseCalc; it
	/// gets the profile as DataIn["Profile"], with Root on the product's record, in a copy of
	/// DataIn, so the caller's packet is left as it was.
	/// </summary>
	public class ProdCalcLoad
	{
		public static void Invoke(string rpath, string lib, ProdProfile profile, Packet DataPerson, Packet DataIn, Packet DataOut, string Action)
		{
			Packet data_in = new Packet();
			data_in.Import(DataIn);
			data_in["Profile"] = profile;
			BaseCalcLoad.Invoke(rpath, lib, DataPerson, data_in, DataOut, Action);
		}
	}
}
