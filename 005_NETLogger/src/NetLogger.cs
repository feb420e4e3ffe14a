using System.Net.Sockets;


namespace NETLogger
{
    /// <summary>
    /// Only one logger exists: the constructor is private, so callers reach the object through
    /// Instance.
    /// </summary>
    public class NetLogger
    {
        /// <summary>
        ///  Singleton pattern used to create global private logger
        /// </summary>
        private static NetLogger _instance = null;
        public static NetLogger Instance
        {
            get
            {
                // The object is built on the first read of Instance, and every later read returns
                // that same object.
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
        }

        public void Init(int port)
        {
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Write a string...
        /// </summary>
        /// <param name="s">string</param>
        public void WriteLine(string s)
        {
        }
        /// <summary>
        /// Write a string with no carriage return
        /// </summary>
        /// <param name="s">string</param>
        public void Write(string s)
        {
        }
    }
}
