using System;
using System.IO;

namespace Library
{
	public enum WorkPathType
	{
		// Shared by all users of the machine
		Common = 0
	}

	/// <summary>
	/// Work folders of a product, per gate and build.
	/// </summary>
	public static class WorkPath
	{
		/// <summary>
		/// The folder, ending in a separator. The caller creates it.
		/// </summary>
		public static string FolderBuild(WorkPathType path_type, string gate, string build)
		{
			string root = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			return Path.Combine(Path.Combine(root, gate), build) + Path.DirectorySeparatorChar;
		}
	}
}
