// Stand-in for UnityEngine.WWW: a real HTTP GET that a coroutine can wait on.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        /// <summary>
        /// Requests here fail after 10 seconds, while UnityEngine.WWW sets no timeout.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;

        public WWW(string url) { request = client.GetStringAsync(url); }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
        public string error { get { return request.IsFaulted || request.IsCanceled ? request.Exception?.GetBaseException().Message ?? "cancelled" : null; } }
    }
}
