namespace Library
{
	using System;
	using System.IO;

	/// <summary>
	/// Debug log of a calculation. An empty path turns logging off. Lines are appended to the file,
	/// and a failure to write is ignored, since the calls come after the calculation's catch.
	/// </summary>
	public class Debug
	{
		private string path;

		public Debug(string path)
		{
			this.path = path == null ? string.Empty : path;
		}

		public void Exception(string message)
		{
			Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Exception: " + message);
		}

		public void EndOfData()
		{
			Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " End of data");
		}

		private void Write(string line)
		{
			if (path.Length == 0)
				return;
			try
			{
				File.AppendAllText(path, line + Environment.NewLine);
			}
			catch
			{
			}
		}
	}
}
