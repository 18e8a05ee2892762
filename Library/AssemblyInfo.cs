namespace Library
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Version, description and folder of the assembly whose code makes it: every module reads
	/// its own with new AssemblyInfo() in its constructor. RPath ends in a separator.
	/// </summary>
	public class AssemblyInfo
	{
		private Version version;
		private string description;
		private string rpath;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblyInfo()
		{
			Assembly a = Assembly.GetCallingAssembly();
			version = a.GetName().Version;
			description = string.Empty;
			object[] d = a.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
			if (d.Length > 0)
				description = ((AssemblyDescriptionAttribute)d[0]).Description;
			// CodeBase is where the module lies, also when a test runner shadow-copies it.
			rpath = Path.GetDirectoryName(new Uri(a.CodeBase).LocalPath);
			if (!rpath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				rpath += Path.DirectorySeparatorChar;
		}

		public Version Version
		{
			get { return version; }
		}

		public string Description
		{
			get { return description; }
		}

		public string RPath
		{
			get { return rpath; }
		}
	}
}
