// Stand-in for Unity's WWW and WWWForm: a real HTTP POST of the form's fields through HttpClient,
// done in the background; a coroutine that yields the WWW resumes once it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        readonly Task task;
        string mError;
        string mText = string.Empty;

        public WWW(string url, WWWForm form)
        {
            task = Post(url, form);
        }

        async Task Post(string url, WWWForm form)
        {
            try
            {
                using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
                {
                    mText = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                mError = e.Message;
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>Null when the request succeeded.</summary>
        public string error { get { return isDone ? mError : null; } }
        public string text { get { return isDone ? mText : string.Empty; } }

        public void Dispose() { }
    }
}
