namespace Library
{
	using System;
	using System.Reflection;

	/// <summary>
	/// A module loaded by name: class lib.lib from an assembly file.
	/// </summary>
	internal static class Module
	{
		/// <summary>The instance of lib.lib in the assembly file, or null when it has none.</summary>
		internal static object Create(string file, string lib)
		{
			Assembly a = Assembly.LoadFrom(file);
			return a.CreateInstance(lib + "." + lib);
		}

		/// <summary>The instance of lib.lib in rpath + lib + ".dll".</summary>
		internal static object Load(string rpath, string lib)
		{
			object module = Create(rpath + lib + ".dll", lib);
			if (module == null)
				throw new Exception("No class " + lib + "." + lib + " in " + rpath + lib + ".dll");
			return module;
		}
	}
}
