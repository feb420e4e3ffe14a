/*
 * A TCP broadcast logger with one shared instance. Init listens on the given port on all
 * interfaces and starts a background thread that adds each connecting client to a shared list.
 * Write encodes text as UTF-8 and sends it to every listed client. Stop closes the listener and
 * all clients. Before Init, writes reach no one.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;


namespace NETLogger
{
    public class NetLogger
    {
        /// <summary>
        ///  Singleton pattern used to create global private logger
        /// </summary>
        private static NetLogger _instance = null;
        private TcpListener _listener;
        /// <summary>
        /// Shared by the accept thread, Write and Stop, each of which locks this list before
        /// touching it.
        /// </summary>
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        public static NetLogger Instance
        {
            get
            {
                // Created on first access; later reads return the same object.
                if (_instance == null)
                {
                    _instance = new NetLogger();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Constructor called only once at creation
        /// </summary>
        private NetLogger()
        {
            // We don't actually do anything here except create the object
        }

        private void serverThread()
        {
            try
            {
                while (true)
                {
                    // Blocks until a client connects; stopping the listener makes this throw,
                    // which ends the loop and the thread.
                    TcpClient client = _listener.AcceptTcpClient();
                    lock (_clients) _clients.Add(client);
                }
            }
            catch (SocketException)
            {
                // the listener was stopped
            }
            catch (System.ObjectDisposedException)
            {
            }
        }

        public void Init(int port)
        {
            _listener = new TcpListener(IPAddress.Any, port);
            _listener.Start();
            // A background thread does not keep the process alive while it waits in the accept
            // loop.
            new Thread(serverThread) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            if (_listener != null) _listener.Stop();
            lock (_clients)
            {
                foreach (TcpClient client in _clients) client.Close();
                _clients.Clear();
            }
        }

        /// <summary>
        /// Write a string...
        /// </summary>
        /// <param name="s">string</param>
        public void WriteLine(string s)
        {
            // WriteLine("ok") sends the UTF-8 bytes of "ok" followed by CR and LF.
            Write(s + "\r\n");
        }
        /// <summary>
        /// Write a string with no carriage return
        /// </summary>
        /// <param name="s">string</param>
        public void Write(string s)
        {
            byte[] data = Encoding.UTF8.GetBytes(s);
            lock (_clients)
            {
                // Loops over a copy because clients whose write fails are removed from the list
                // inside the loop.
                foreach (TcpClient client in _clients.ToArray())
                {
                    try
                    {
                        client.GetStream().Write(data, 0, data.Length);
                    }
                    catch (System.IO.IOException)
                    {
                        // A client whose write fails, such as one that has disconnected, is
                        // dropped and closed so later writes skip it.
                        _clients.Remove(client);
                        client.Close();
                    }
                }
            }
        }
    }
}
