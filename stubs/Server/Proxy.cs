// Server stand-in: the one program that answers every host the app names. It is the app's HTTP
// and HTTPS proxy on 127.0.0.1: absolute-form requests for http, CONNECT then TLS (with a
// certificate for the host, signed by a certificate authority it writes out for SSL_CERT_FILE)
// for https. The answers come from Site.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Authentication;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ServerStandIn
{
	public class Request
	{
		public string Method, Host, Path, Query = "";
		public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public byte[] Body = new byte[0];

		public Dictionary<string, string> QueryValues { get { return Parse(Query); } }
		public Dictionary<string, string> Form { get { return Parse(Encoding.UTF8.GetString(Body)); } }

		public string Cookie(string name)
		{
			string header;
			if (!Headers.TryGetValue("Cookie", out header))
				return null;
			foreach (var part in header.Split(';')) {
				var pair = part.Trim().Split(new[] { '=' }, 2);
				if (pair.Length == 2 && pair[0] == name)
					return pair[1];
			}
			return null;
		}

		static Dictionary<string, string> Parse(string text)
		{
			var values = new Dictionary<string, string>();
			foreach (var part in text.Split('&')) {
				if (part.Length == 0)
					continue;
				var pair = part.Split(new[] { '=' }, 2);
				values[WebUtility.UrlDecode(pair[0])] = pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : "";
			}
			return values;
		}
	}

	public class Response
	{
		public int Status = 200;
		public string ContentType = "application/json";
		public byte[] Body = new byte[0];
		public List<string> Headers = new List<string>();

		public static Response Text(string text, string contentType = "application/json", int status = 200)
		{
			return new Response { Status = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
		}
	}

	public class Proxy
	{
		readonly Site site;
		readonly TcpListener listener;
		readonly X509Certificate2 authority;
		readonly ConcurrentDictionary<string, X509Certificate2> certificates = new ConcurrentDictionary<string, X509Certificate2>();

		public Proxy(Site site, int port, string authorityPemPath)
		{
			this.site = site;
			listener = new TcpListener(IPAddress.Loopback, port);
			using (var key = RSA.Create(2048)) {
				var request = new CertificateRequest("CN=Server stand-in authority", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
				request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
				request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
				authority = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
			}
			File.WriteAllText(authorityPemPath, authority.ExportCertificatePem() + "\n");
		}

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		public void Start()
		{
			listener.Start();
			Task.Run(async () => {
				while (true) {
					TcpClient client;
					try {
						client = await listener.AcceptTcpClientAsync();
					} catch (ObjectDisposedException) {
						return;
					} catch (SocketException) {
						return;
					}
					new Thread(() => Serve(client)) { IsBackground = true }.Start();
				}
			});
		}

		public void Stop()
		{
			listener.Stop();
		}

		/// <summary>Answers the requests of one connection, on a thread of its own.</summary>
		void Serve(TcpClient client)
		{
			using (client) {
				try {
					Stream stream = client.GetStream();
					var first = ReadRequest(stream, null);
					if (first == null)
						return;
					if (first.Method == "CONNECT") {
						var host = first.Path.Split(':')[0];
						Write(stream, "HTTP/1.1 200 Connection Established\r\n\r\n");
						var tls = new SslStream(stream);
						tls.AuthenticateAsServer(CertificateFor(host));
						stream = tls;
						first = ReadRequest(stream, host);
					}
					for (var request = first; request != null; request = ReadRequest(stream, request.Host)) {
						Console.WriteLine(request.Method + " " + (stream is SslStream ? "https://" : "http://") + request.Host + request.Path + (request.Query == "" ? "" : "?" + request.Query));
						Send(stream, Answer(request));
						string connection;
						if (request.Headers.TryGetValue("Connection", out connection) && connection.Equals("close", StringComparison.OrdinalIgnoreCase))
							break;
					}
				} catch (IOException) {
				} catch (AuthenticationException) {
				}
			}
		}

		Response Answer(Request request)
		{
			try {
				return site.Handle(request);
			} catch (Exception ex) {
				Console.Error.WriteLine("server: " + request.Method + " " + request.Host + request.Path + ": " + ex);
				return Response.Text("{\"type\": \"error\", \"message\": \"Server error\"}", status: 500);
			}
		}

		X509Certificate2 CertificateFor(string host)
		{
			return certificates.GetOrAdd(host, h => {
				using (var key = RSA.Create(2048)) {
					var request = new CertificateRequest("CN=" + h, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
					var names = new SubjectAlternativeNameBuilder();
					names.AddDnsName(h);
					request.CertificateExtensions.Add(names.Build());
					request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
					request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
					var serial = new byte[8];
					RandomNumberGenerator.Fill(serial);
					using (var issued = request.Create(authority, DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddMonths(6), serial))
					using (var withKey = issued.CopyWithPrivateKey(key))
						return X509CertificateLoader.LoadPkcs12(withKey.Export(X509ContentType.Pfx), null);
				}
			});
		}

		/// <summary>Reads one request; null at the end of the stream.</summary>
		static Request ReadRequest(Stream stream, string host)
		{
			var line = ReadLine(stream);
			if (string.IsNullOrEmpty(line))
				return null;
			var parts = line.Split(' ');
			var request = new Request { Method = parts[0], Host = host };
			string target = parts[1];
			for (var header = ReadLine(stream); !string.IsNullOrEmpty(header); header = ReadLine(stream)) {
				var colon = header.IndexOf(':');
				request.Headers[header.Substring(0, colon).Trim()] = header.Substring(colon + 1).Trim();
			}
			if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
				var uri = new Uri(target);
				request.Host = uri.Host;
				target = uri.PathAndQuery;
			} else if (request.Host == null && request.Method != "CONNECT") {
				request.Host = request.Headers["Host"].Split(':')[0];
			}
			var question = target.IndexOf('?');
			request.Path = question < 0 ? target : target.Substring(0, question);
			request.Query = question < 0 ? "" : target.Substring(question + 1);
			string length;
			if (request.Headers.TryGetValue("Content-Length", out length)) {
				request.Body = new byte[int.Parse(length)];
				int read = 0;
				while (read < request.Body.Length) {
					int n = stream.Read(request.Body, read, request.Body.Length - read);
					if (n == 0)
						throw new IOException("body cut short");
					read += n;
				}
			}
			return request;
		}

		static string ReadLine(Stream stream)
		{
			var bytes = new List<byte>();
			while (true) {
				int b = stream.ReadByte();
				if (b < 0)
					return bytes.Count == 0 ? null : Encoding.ASCII.GetString(bytes.ToArray());
				if (b == '\n')
					return Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
				bytes.Add((byte)b);
			}
		}

		static void Send(Stream stream, Response response)
		{
			var head = new StringBuilder();
			head.Append("HTTP/1.1 " + response.Status + " " + ((HttpStatusCode)response.Status) + "\r\n");
			head.Append("Content-Type: " + response.ContentType + "\r\n");
			head.Append("Content-Length: " + response.Body.Length + "\r\n");
			foreach (var header in response.Headers)
				head.Append(header + "\r\n");
			head.Append("\r\n");
			Write(stream, head.ToString());
			stream.Write(response.Body, 0, response.Body.Length);
			stream.Flush();
		}

		static void Write(Stream stream, string text)
		{
			var bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}
	}
}
