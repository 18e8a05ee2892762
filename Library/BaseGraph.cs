using System;
using System.IO;
using System.Windows.Forms;

namespace Library
{
/// <summary>
/// Base of a graph plug-in: DoGraph fills TheGraph from the packets, as DataOption asks.
/// </summary>
public abstract class BaseGraph
{
	public string VNum { get; set; }
	public string Comment { get; set; }
	public string RPath { get; set; }

	protected BaseGraph()
	{
		VNum = "";
		Comment = "";
		RPath = "";
	}

	public abstract void DoGraph(Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Graph TheGraph);
}

/// <summary>
/// Loads a graph plug-in by name: lib.dll from rpath, class lib.lib.
/// </summary>
public static class BaseGraphLoad
{
	public static void Invoke(string rpath, string lib, Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Graph TheGraph)
	{
		BaseGraph g = (BaseGraph)Module.Create(Path.Combine(rpath, lib + ".dll"), lib);
		if(g == null)
		{
			throw new Exception("Cannot find \"" + lib + "." + lib + "\" in " + lib + ".dll");
		}
		g.DoGraph(DataPerson, DataIn, DataOut, DataOption, TheGraph);
	}

	/// <summary>
	/// The same through the remote service.
	/// </summary>
	public static void Service(Form owner, ProxySetup proxy, string url, int timeout, string gate, string key, string lib,
		Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Graph TheGraph)
	{
		ServiceModule.Draw(owner, proxy, url, timeout, gate, key, lib, DataPerson, DataIn, DataOut, DataOption, TheGraph);
	}
}
}
