using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Library
{
	// The files of the case store: one plain XML file per case, holding the case's packets in the
	// packets' own markup, nested under one <Store> packet as Item[0], Item[1], ...
	public class FileStore
	{
		public const string Extension = ".xml";

		// Characters a file name may not hold on any system the store is copied to.
		private const string Forbidden = "\\/:*?\"<>|";

		// A name safe as a file name: characters that no file name may hold are dropped.
		public static string Filter(string name)
		{
			StringBuilder result = new StringBuilder();
			foreach (char c in name)
			{
				if (c >= ' ' && Forbidden.IndexOf(c) < 0)
					result.Append(c);
			}
			return result.ToString();
		}

		public static ArrayList Read(string path)
		{
			Packet store = new Packet();
			store.MarkupIn(File.ReadAllText(path, Encoding.UTF8), "Store");
			ArrayList result = new ArrayList();
			int c = store.SizeArray("Item");
			for (int i = 0; i < c; i++)
				result.Add(store.GetPacket("Item", i));
			return result;
		}

		public static void Write(string path, ArrayList data)
		{
			Packet store = new Packet();
			store.Tag = "Store";
			for (int i = 0; i < data.Count; i++)
				store["Item", i] = data[i];
			File.WriteAllText(path, store.MarkupOut("Store"), Encoding.UTF8);
		}
	}
}
