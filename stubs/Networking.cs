// Stand-in for UnityWebRequest (UnityEngine.Networking). The game's server is not rebuilt: a
// request reads a file:// address (server.json beside this file) and fails on any other.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// What a request yields on; the file is read at once, so the wait is one frame.
    /// </summary>
    public class AsyncOperation { }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequest
    {
        readonly string url;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }

        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public AsyncOperation SendWebRequest()
        {
            try
            {
                var uri = new Uri(url);
                if (!uri.IsFile) throw new IOException("Cannot resolve destination host");
                downloadHandler.text = File.ReadAllText(uri.LocalPath);
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new AsyncOperation();
        }
    }
}
