// Stand-in for the RestClient plug-in for Unity (Proyecto26, with its RSG promises), which no registry
// serves. Requests are real HTTP, sent to the server that the setting RESTCLIENT_HOST names (such as
// http://127.0.0.1:8787) with their path and query kept, so no run reaches the hosts the game names;
// with no setting every request fails. A request ends before Post returns, so its promise is settled
// by the time Then and Catch are chained.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using RSG;
using UnityEngine;

namespace Proyecto26
{
    public class RequestHelper
    {
        public string Uri;
        // Seconds
        public int? Timeout;
        public string BodyString;
        // Sent as the query string
        public Dictionary<string, string> Params = new Dictionary<string, string>();
    }

    public static class RestClient
    {
        // The reply is read into T with JsonUtility.
        public static Promise<T> Post<T>(RequestHelper options) => new Promise<T>(() => JsonUtility.FromJson<T>(Send(options)));

        private static string Send(RequestHelper options)
        {
            string host = Environment.GetEnvironmentVariable("RESTCLIENT_HOST");
            if (string.IsNullOrEmpty(host))
            {
                throw new InvalidOperationException("RESTCLIENT_HOST is not set");
            }
            var uri = new System.Uri(options.Uri);
            string query = string.Join("&", options.Params.Select(p => System.Uri.EscapeDataString(p.Key) + "=" + System.Uri.EscapeDataString(p.Value)));
            string url = host.TrimEnd('/') + uri.PathAndQuery + (query == "" ? "" : (uri.Query == "" ? "?" : "&") + query);
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(options.Timeout ?? 100) };
            HttpResponseMessage reply = client.PostAsync(url, new StringContent(options.BodyString ?? "", Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
            reply.EnsureSuccessStatusCode();
            return reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
        }
    }
}

namespace RSG
{
    // A settled promise: resolved, or rejected with an error.
    public class Promise
    {
        internal Exception Error;

        public Promise Catch(Action<Exception> onRejected)
        {
            if (Error != null)
            {
                onRejected(Error);
            }
            return new Promise();
        }
    }

    public class Promise<T> : Promise
    {
        private readonly T Value;

        internal Promise(Func<T> work)
        {
            try { Value = work(); }
            catch (Exception e) { Error = e; }
        }

        // The returned promise carries this one's error, or the handler's if it throws.
        public Promise Then(Action<T> onResolved)
        {
            var next = new Promise { Error = Error };
            if (Error == null)
            {
                try { onResolved(Value); }
                catch (Exception e) { next.Error = e; }
            }
            return next;
        }
    }
}
