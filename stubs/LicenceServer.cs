// Stand-in for the licence server, which can't be had here: a loopback HTTP server that refuses every
// request (403 Forbidden, no body). The add-in's "authServerUrl" setting points its clients at it.
using System;
using System.Net;
using System.Threading;

namespace Stubs
{
    public sealed class LicenceServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        /// <param name="prefix">A loopback URL such as http://127.0.0.1:18080/</param>
        public LicenceServer(string prefix)
        {
            listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                try
                {
                    HttpListenerContext context = listener.GetContext();
                    context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                    context.Response.Close();
                }
                catch (Exception)
                {
                    if (!listener.IsListening) return;
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
