// Stands in for the maker's web service (ServiceURL in RothForm.NETRes|Initialize.Init), which
// cannot be had here. One small HTTP program on 127.0.0.1: `mono bin/ServiceStub.exe [port]`
// (port 8642 by default, the one Initialize.Init names).
// Requests are POSTs of form fields (Action, Gate, Key, Build, ...) as Library's ServiceCall sends
// them; answers are <Answer Status="...">content or message</Answer>.
// - Register, Validate (licence): always refused, with the service's message.
// - Update: refused, as no copy is registered with this service.
// - Calc, Graph, Print (modules): the named module runs here, through the same Library loaders
//   and from the folder of this program (bin/), and the answer holds its result.
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security;
using System.Text;
using System.Web;
using Library;

namespace ServiceStub
{
	public class Service
	{
		public const string Refusal = "The activation was refused: the service holds no registration for this activation code.";
		public const string UpdateRefusal = "The update was refused: this copy is not registered.";
		private HttpListener listener;

		public Service(int port)
		{
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/Service/");
		}

		public void Start()
		{
			listener.Start();
			listener.BeginGetContext(new AsyncCallback(OnRequest), null);
		}

		public void Stop()
		{
			listener.Close();
		}

		public static string Answer(NameValueCollection fields)
		{
			switch (fields["Action"])
			{
				case "Register":
				case "Validate":
					return Reply("Refused", Refusal);
				case "Update":
					return Reply("Refused", UpdateRefusal);
				case "Calc":
				case "Graph":
				case "Print":
					try
					{
						return "<Answer Status=\"OK\">" + Module(fields) + "</Answer>";
					}
					catch (Exception e)
					{
						return Reply("Error", e.Message);
					}
			}
			return Reply("Refused", "Unknown action \"" + fields["Action"] + "\".");
		}

		// The module's result in the markup ServiceModule reads back
		private static string Module(NameValueCollection fields)
		{
			string rpath = new AssemblyInfo().RPath;
			string lib = fields["Module"];
			Packet person = Read(fields["Person"], "Person");
			Packet data_in = Read(fields["In"], "In");
			Packet data_out = Read(fields["Out"], "Out");
			Packet option = Read(fields["Option"], "Option");
			switch (fields["Action"])
			{
				case "Calc":
					BaseCalcLoad.Invoke(rpath, lib, person, data_in, data_out, fields["Do"]);
					return data_out.MarkupOut("Out");
				case "Graph":
					Graph graph = new Graph();
					BaseGraphLoad.Invoke(rpath, lib, person, data_in, data_out, option, graph);
					return ServiceModule.GraphOut(graph);
			}
			PropertyInfo format = typeof(ImageFormat).GetProperty(fields["Format"], BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
			if (format == null)
			{
				throw new Exception("No page format \"" + fields["Format"] + "\".");
			}
			Canvas canvas = new Canvas();
			BasePrintLoad.Invoke(rpath, lib, person, data_in, data_out, option, canvas);
			canvas.DrawResolution = Int32.Parse(fields["Resolution"]);
			Packet pages = new Packet();
			for (int i = 0; i < canvas.PageTotal; i++)
			{
				MemoryStream page = new MemoryStream();
				using (Image image = canvas.Draw(i + 1))
				{
					image.Save(page, (ImageFormat)format.GetValue(null));
				}
				pages["Page", i] = page.ToArray();
				pages["Width", i] = canvas.GetPageSize(i + 1).Width;
				pages["Height", i] = canvas.GetPageSize(i + 1).Height;
			}
			return pages.MarkupOut("Pages");
		}

		// A packet from its markup; a packet not sent is empty
		private static Packet Read(string xml, string root)
		{
			Packet p = new Packet();
			if (xml != null)
			{
				p.MarkupIn(xml, root);
			}
			return p;
		}

		private static string Reply(string status, string message)
		{
			return "<Answer Status=\"" + status + "\">" + SecurityElement.Escape(message) + "</Answer>";
		}

		private void OnRequest(IAsyncResult ar)
		{
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(ar);
				listener.BeginGetContext(new AsyncCallback(OnRequest), null);
			}
			catch (Exception)
			{
				// stopped
				return;
			}
			string body;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}
			NameValueCollection fields = HttpUtility.ParseQueryString(body);
			Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + fields["Action"] + " " + fields["Gate"] + "/" + fields["Build"]);
			byte[] bytes = Encoding.UTF8.GetBytes(Answer(fields));
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? Int32.Parse(args[0]) : 8642;
			Service service = new Service(port);
			service.Start();
			Console.WriteLine("Service stand-in on http://127.0.0.1:" + port + "/Service/");
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}
	}
}
