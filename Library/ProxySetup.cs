using System;
using System.Net;

namespace Library
{
	/// <summary>
	/// Proxy and login settings for the calls to the web service.
	/// </summary>
	public class ProxySetup
	{
		// null keeps the system's default proxy
		public IWebProxy Proxy;

		public ProxySetup()
		{
			Proxy = null;
		}

		public void Apply(WebRequest request)
		{
			if (Proxy != null)
			{
				request.Proxy = Proxy;
			}
		}
	}
}
