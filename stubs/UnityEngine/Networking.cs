// Stand-in for UnityEngine.Networking (an HTTP GET, completed while a coroutine waits on it) and WWW's URL escaping.
using System;
using System.Net;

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
        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public string url { get; set; }

        public int timeout { get; set; }

        public bool isNetworkError { get; internal set; }

        public string error { get; internal set; }

        public DownloadHandler downloadHandler { get; internal set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        // stand-in: filled in later
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        public void Abort()
        {
        }

        public void Dispose()
        {
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }
}
