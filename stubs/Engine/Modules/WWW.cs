// Stand-in for the engine's WWW and WWWForm: real HTTP through HttpClient on a background task, a
// POST when a form is given. A coroutine that yields a WWW waits until it is done. STUB_HOSTS
// sends the listed hosts to this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();

        volatile bool done;
        string body = "";
        string failure;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            string target = StandIn.StubHosts.Map(url);
            Task.Run(() => Fetch(target, form));
        }

        public string text => body;

        // Null on success; the failure's message, or the status line of a non-2xx answer.
        public string error => failure;

        internal bool isDone => done;

        public override bool keepWaiting => !done;

        async Task Fetch(string url, WWWForm form)
        {
            try
            {
                using HttpResponseMessage response = form == null
                    ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            done = true;
        }
    }
}

namespace UnityEngine.Networking
{
    // Only `using UnityEngine.Networking;` lines name this namespace.
    internal static class NamespacePlaceholder
    {
    }
}
