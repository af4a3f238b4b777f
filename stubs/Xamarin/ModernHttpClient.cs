// Stand-in for ModernHttpClient: the native HTTP handler is a plain HttpClientHandler with the
// given cookies.
using System.Net;
using System.Net.Http;

namespace ModernHttpClient
{
	public class NativeMessageHandler : HttpClientHandler
	{
		public NativeMessageHandler(bool throwOnCaptiveNetwork, bool customSSLVerification, CookieContainer cookies)
		{
			CookieContainer = cookies;
		}
	}
}
