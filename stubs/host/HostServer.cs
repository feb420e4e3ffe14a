// Stand-in for the time-and-attendance host that terminals sync with: a small HTTP server on
// 127.0.0.1 serving the host's data from an XML file (HostData.xml shows its shape). The file is
// read again for each request, so it can be edited while the server runs; punches the terminals
// send are kept in memory.
//   GET  /ping                          200 while the host runs
//   GET  /terminals/{serial}            200 for a terminal serial the file lists, else 404
//   GET  /data                          the host's tables (<DataStore>: departments, employees, face templates)
//                                       in the shape of the terminal's store file
//   POST /terminals/{serial}/punches    a <Punches> document of punch rows from that terminal
//   GET  /punches                       every punch received, each marked with its terminal
//   GET  /version                       the latest software version, as text
//   GET  /update                        the package of that version (the file <UpdatePackage> names), or 404
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Host
{
	public class HostServer
	{
		private readonly XElement m_punches = new XElement("Punches");
		private HttpListener m_listener;
		private string m_dataFile;

		public HostServer()
		{
			Log = TextWriter.Null;
		}

		/// <summary>Where each request is written as a line (method, path, status).</summary>
		public TextWriter Log { get; set; }

		/// <summary>Serves http://127.0.0.1:{port}/ from the data file until Stop.</summary>
		public void Start(int port, string dataFile)
		{
			m_dataFile = Path.GetFullPath(dataFile);
			XElement.Load(m_dataFile); // a missing or broken file stops the start
			m_listener = new HttpListener();
			m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			m_listener.Start();
			HttpListener listener = m_listener;
			new Thread(() => Serve(listener)) { IsBackground = true, Name = "Host" }.Start();
		}

		public void Stop()
		{
			m_listener.Close();
		}

		private void Serve(HttpListener listener)
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception e)
				{
					if (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) return;
					throw;
				}
				try
				{
					byte[] body = new byte[0];
					int status;
					try
					{
						status = Answer(context.Request, ref body);
					}
					catch (Exception e)
					{
						// A data file being edited or a missing update package.
						if (!(e is IOException || e is XmlException)) throw;
						Text(ref body, e.Message);
						status = 500;
					}
					context.Response.StatusCode = status;
					context.Response.ContentLength64 = body.Length;
					context.Response.OutputStream.Write(body, 0, body.Length);
					Log.WriteLine("{0} {1} {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, status);
				}
				finally
				{
					context.Response.Close();
				}
			}
		}

		/// <summary>Returns the status code of the answer to the request; body is set to its content.</summary>
		private int Answer(HttpListenerRequest request, ref byte[] body)
		{
			string[] path = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
			XElement data = XElement.Load(m_dataFile);
			bool get = request.HttpMethod == "GET";
			if (get && path.Length == 1 && path[0] == "ping")
			{
				return Text(ref body, "OK");
			}
			if (path.Length >= 2 && path[0] == "terminals")
			{
				if (!data.Elements("Terminals").Elements("Terminal").Any(t => t.Value == path[1]))
				{
					return 404;
				}
				if (get && path.Length == 2)
				{
					return Text(ref body, path[1]);
				}
				if (request.HttpMethod == "POST" && path.Length == 3 && path[2] == "punches")
				{
					return TakePunches(request, ref body, path[1]);
				}
			}
			if (get && path.Length == 1 && path[0] == "data")
			{
				return Text(ref body, data.Element("DataStore").ToString());
			}
			if (get && path.Length == 1 && path[0] == "punches")
			{
				lock (m_punches) return Text(ref body, m_punches.ToString());
			}
			if (get && path.Length == 1 && path[0] == "version")
			{
				return Text(ref body, (string)data.Element("LatestVersion"));
			}
			if (get && path.Length == 1 && path[0] == "update" && data.Element("UpdatePackage") != null)
			{
				string package = Path.Combine(Path.GetDirectoryName(m_dataFile), data.Element("UpdatePackage").Value);
				body = File.ReadAllBytes(package);
				return 200;
			}
			return 404;
		}

		private int TakePunches(HttpListenerRequest request, ref byte[] body, string serial)
		{
			XElement received;
			try
			{
				received = XElement.Load(request.InputStream);
			}
			catch (XmlException)
			{
				return 400;
			}
			XElement[] punches = received.Elements().ToArray();
			foreach (XElement punch in punches)
			{
				punch.SetAttributeValue("Terminal", serial);
			}
			lock (m_punches) m_punches.Add(punches);
			return Text(ref body, punches.Length.ToString());
		}

		private static int Text(ref byte[] body, string text)
		{
			body = Encoding.UTF8.GetBytes(text);
			return 200;
		}
	}

	public static class Program
	{
		/// <summary>Host.exe [port] [data file]: by default port 8650 and HostData.xml beside the program.</summary>
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8650;
			string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HostData.xml");
			new HostServer { Log = Console.Out }.Start(port, dataFile);
			Console.WriteLine("Host stand-in on http://127.0.0.1:{0}/ serving {1}; stop it with Ctrl+C.", port, Path.GetFullPath(dataFile));
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
