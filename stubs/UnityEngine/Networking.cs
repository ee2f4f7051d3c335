// Stand-in for UnityEngine.Networking (an HTTP GET, completed while a coroutine waits on it) and WWW's URL escaping.
// The environment variable STANDIN_HOSTS points hosts that src names at loopback replacements:
// "game-config.example=http://127.0.0.1:5057", several separated by ';'. A request keeps its path
// and query and goes to the replacement's scheme, host and port.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using StandIn;

namespace UnityEngine
{
    public class WWW
    {
        // Form encoding: a space becomes '+'.
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient _client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public string url { get; set; }

        // Seconds; 0 waits as long as it takes.
        public int timeout { get; set; }

        public bool isNetworkError { get; internal set; }

        public bool isHttpError { get; internal set; }

        public string error { get; internal set; }

        public DownloadHandler downloadHandler { get; internal set; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        // The request runs here, to its end, so it is done when the coroutine waits on it.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (EngineHost.Offline)
            {
                Fail("Cannot resolve destination host");
            }
            else
            {
                try
                {
                    using CancellationTokenSource limit = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
                    using HttpResponseMessage response = _client.GetAsync(Redirect(url), limit.Token).GetAwaiter().GetResult();
                    downloadHandler.text = response.Content.ReadAsStringAsync(limit.Token).GetAwaiter().GetResult();
                    isHttpError = !response.IsSuccessStatusCode;
                    if (isHttpError)
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (OperationCanceledException)
                {
                    Fail("Request timeout");
                }
                catch (HttpRequestException)
                {
                    Fail("Cannot connect to destination host");
                }
            }
            return new UnityWebRequestAsyncOperation { webRequest = this, isDone = true };
        }

        private void Fail(string message)
        {
            isNetworkError = true;
            error = message;
        }

        private static string Redirect(string url)
        {
            UriBuilder uri = new UriBuilder(url);
            string target = (Environment.GetEnvironmentVariable("STANDIN_HOSTS") ?? "").Split(';')
                .Select(entry => entry.Split('=', 2))
                .Where(pair => pair.Length == 2 && pair[0].Trim() == uri.Host)
                .Select(pair => pair[1].Trim())
                .FirstOrDefault();
            if (target == null)
                return url;
            Uri replacement = new Uri(target);
            uri.Scheme = replacement.Scheme;
            uri.Host = replacement.Host;
            uri.Port = replacement.Port;
            return uri.Uri.ToString();
        }

        // The request is over by the time anyone can abort it.
        public void Abort()
        {
        }

        public void Dispose()
        {
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }
}
