// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP request through HttpClient. SendWebRequest
// starts it and hands the request's Task to the Host, so the next frame waits for the answer; a coroutine that
// yields the operation goes on in that frame.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; } = "application/octet-stream";
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        readonly System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>();

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        /// <summary>Seconds before the request is given up (0: 20 s, under the Host's wait for a frame).</summary>
        public int timeout { get; set; }
        public Result result { get; private set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            Host.Await(Run(op));
            return op;
        }

        async Task Run(UnityWebRequestAsyncOperation op)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler?.data != null)
            {
                request.Content = new ByteArrayContent(uploadHandler.data);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
            }
            foreach (var h in headers)
                if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                {
                    request.Content.Headers.Remove(h.Key);
                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            try
            {
                // A timeout of 0 means 20 seconds here, whereas in Unity 0 means no timeout at
                // all.
                using var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 20));
                using var response = await client.SendAsync(request, cts.Token).ConfigureAwait(false);
                responseCode = (long)response.StatusCode;
                var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (downloadHandler != null) downloadHandler.data = body;
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                if (!response.IsSuccessStatusCode) error = $"HTTP/1.1 {responseCode} {response.ReasonPhrase}";
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                result = Result.ConnectionError;
                error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
            isDone = true;
            op.Finish();
        }

        public void Dispose()
        {
            uploadHandler?.Dispose();
            downloadHandler?.Dispose();
        }
    }
}
