// Stand-in for the remote game-config server that PreloadSplash asks: serves config.json on the loopback only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIn
{
    public static class GameConfigServer
    {
        // Serves config.json at /config/v2/ on 127.0.0.1 from a background thread, and returns the
        // base URL (http://127.0.0.1:port) that STANDIN_HOSTS maps the game's config host to.
        public static string Start()
        {
            byte[] body = Encoding.UTF8.GetBytes(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config.json")));
            string baseUrl = "http://127.0.0.1:" + FreePort();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(baseUrl + "/config/v2/");
            listener.Start();
            new Thread(() => Serve(listener, body)) { IsBackground = true }.Start();
            return baseUrl;
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static void Serve(HttpListener listener, byte[] body)
        {
            while (true)
            {
                HttpListenerResponse response = listener.GetContext().Response;
                response.ContentType = "application/json";
                response.OutputStream.Write(body, 0, body.Length);
                response.Close();
            }
        }
    }
}
