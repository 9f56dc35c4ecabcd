// Stand-in for the Unity engine's WWW and yield instructions. WWW(url) GETs and WWW(url, bytes) POSTs over
// real HTTP; a coroutine that yields one waits until it is done, and Dispose aborts a request still running.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => !_predicate();
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float _until;

        public WaitForSecondsRealtime(float time)
        {
            // This stub times the wait from construction and cannot be reused, whereas Unity's
            // WaitForSecondsRealtime starts its timer at the first keepWaiting check and resets it
            // once the wait ends.
            _until = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting => Time.realtimeSinceStartup < _until;
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly CancellationTokenSource _abort = new CancellationTokenSource();
        private volatile bool _done;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            Task.Run(async () =>
            {
                try
                {
                    using var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    }
                    using var response = await Client.SendAsync(request, _abort.Token);
                    text = await response.Content.ReadAsStringAsync();
                    error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                _done = true;
            });
        }

        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone => _done;
        public override bool keepWaiting => !_done;
        public void Dispose() => _abort.Cancel();
    }
}
