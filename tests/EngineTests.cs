using System;
using System.IO;
using Library;
using Xunit;

/// <summary>The calculation engine, run as the form runs it: by name from the built folder.</summary>
public class EngineTests
{
	static readonly string RPath = Path.GetDirectoryName(new Uri(typeof(EngineTests).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar;

	static Packet Run(string lib, Packet person, Packet din, string action)
	{
		Packet dout = new Packet();
		BaseCalcLoad.Invoke(RPath, lib, person, din, dout, action);
		return dout;
	}

	[Theory]
	[InlineData(0, 20000, 10000, 0, 0, 20000)]      // single, provisional income at the base amount
	[InlineData(0, 26000, 10000, 0, 3000, 29000)]   // single, between the two base amounts
	[InlineData(0, 30000, 10000, 0, 5350, 35350)]   // single, above the second base amount
	[InlineData(1, 30000, 10000, 6000, 3000, 33000)] // joint, between
	[InlineData(1, 50000, 20000, 0, 17000, 67000)]  // joint, capped at 85% of benefits
	public void SSCalcValues(int status, int wages, int client, int spouse, int taxable, int magi)
	{
		Packet din = new Packet();
		din["FilingStatus"] = status;
		din["Wages"] = (decimal)wages;
		din["ClientSSBenefit"] = (decimal)client;
		din["SpouseSSBenefit"] = (decimal)spouse;
		Packet dout = Run("SSCalc", new Packet(), din, "Values");
		Assert.Equal((decimal)taxable, dout.GetDecimal("SSTaxableAmount"));
		Assert.Equal((decimal)magi, dout.GetDecimal("MAGI"));
	}

	[Fact]
	public void UnknownActionIsLogged()
	{
		string dir = Path.Combine(Path.GetTempPath(), "engine" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
		Directory.CreateDirectory(dir);
		Packet din = new Packet();
		din["Debug"] = true;
		din["DebugPath"] = dir;
		Packet dout = Run("SSCalc", new Packet(), din, "Nonsense");
		Assert.Equal(dir + "SSCalc.txt", dout.GetString("Debug"));
		Assert.Contains("Unknown action \"Nonsense\"", File.ReadAllText(dir + "SSCalc.txt"));
		Directory.Delete(dir, true);
	}
}
