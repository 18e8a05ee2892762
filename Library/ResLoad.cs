using System;
using System.IO;
using System.IO.Compression;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;

namespace Library
{
	/// <summary>
	/// Reads the members of a .NETRes container, a plain zip archive whose entries are the
	/// members. A member is addressed as "container|member"; member names ignore case.
	/// </summary>
	public class ResLoad
	{
		public ResLoad()
		{
		}

		public string LoadString(string path)
		{
			byte[] data = LoadBytes(path);
			return new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
		}

		/// <summary>
		/// The image is copied into a 32-bit bitmap, so Graphics.FromImage accepts it whatever
		/// the member's own pixel format is.
		/// </summary>
		public Bitmap LoadImage(string path)
		{
			byte[] data = LoadBytes(path);
			using (MemoryStream stream = new MemoryStream(data))
			using (Image image = Image.FromStream(stream))
			{
				Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
				using (Graphics g = Graphics.FromImage(result))
				{
					g.DrawImage(image, 0, 0, image.Width, image.Height);
				}
				return result;
			}
		}

		public void Extract(string path, string dest)
		{
			File.WriteAllBytes(dest, LoadBytes(path));
		}

		private byte[] LoadBytes(string path)
		{
			int bar = path.LastIndexOf('|');
			if (bar < 0)
			{throw new Exception("Invalid resource name \"" + path + "\"");}
			string file = path.Substring(0, bar);
			string member = path.Substring(bar + 1);
			using (ZipArchive zip = new ZipArchive(File.OpenRead(file), ZipArchiveMode.Read))
			{
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					if (string.Compare(entry.FullName, member, true) == 0)
					{
						using (Stream input = entry.Open())
						{
							MemoryStream output = new MemoryStream();
							input.CopyTo(output);
							return output.ToArray();
						}
					}
				}
			}
			throw new Exception("Cannot find \"" + member + "\" in \"" + file + "\"");
		}
	}

	public class ResFile
	{
		public ResFile()
		{
		}

		public ResFileDir GetDir(string file)
		{
			ResFileDir dir = new ResFileDir();
			using (ZipArchive zip = new ZipArchive(File.OpenRead(file), ZipArchiveMode.Read))
			{
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					if (entry.Name.Length > 0)
					{dir.Directory.Add(new ResFileDirEntry(entry.FullName));}
				}
			}
			return dir;
		}
	}

	public class ResFileDir
	{
		public ArrayList Directory;

		public ResFileDir()
		{
			Directory = new ArrayList();
		}
	}

	public class ResFileDirEntry
	{
		public string Name;

		public ResFileDirEntry(string name)
		{
			Name = name;
		}
	}
}
