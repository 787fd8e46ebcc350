// Stand-in of the Unity engine's UnityWebRequest (UnityEngine.Networking), written for the project's
// scripts: a real HTTP GET through .NET's HttpClient. The request is made when it is sent, so the
// operation yielded on is already done.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                using HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                if (!response.IsSuccessStatusCode)
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException || e is InvalidOperationException || e is UriFormatException)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        /// <summary>Holds nothing: the response is released as soon as it is read.</summary>
        public void Dispose() { }
    }
}
