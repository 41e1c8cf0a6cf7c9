// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient. Every host the game names is mapped onto
// the game-server stand-in given by the setting GAME_SERVER_URL (e.g. http://127.0.0.1:5080); without it the
// request fails as with no network.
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

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task<HttpResponseMessage> request;
        private string body;
        private byte[] data;
        private string failure;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                failure = "Cannot resolve destination host";
                return;
            }
            string target = server.TrimEnd('/') + uri.PathAndQuery;
            request = form == null ? client.GetAsync(target) : client.PostAsync(target, new FormUrlEncodedContent(form.fields));
        }

        /// <summary>
        /// The reply is awaited here, so a request is done within the frame that asks.
        /// </summary>
        public bool isDone
        {
            get
            {
                Wait();
                return true;
            }
        }

        public string error
        {
            get
            {
                Wait();
                return failure;
            }
        }

        public string text
        {
            get
            {
                Wait();
                return body ?? "";
            }
        }

        public Texture2D texture
        {
            get
            {
                Wait();
                return new Texture2D { name = "www" };
            }
        }

        /// <summary>
        /// Waits for the reply; a coroutine that yields this object resumes once it is in.
        /// </summary>
        internal void Wait()
        {
            if (request == null || data != null || failure != null)
            {
                return;
            }
            try
            {
                HttpResponseMessage response = request.GetAwaiter().GetResult();
                data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                body = System.Text.Encoding.UTF8.GetString(data);
                if (!response.IsSuccessStatusCode)
                {
                    failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.GetBaseException().Message;
            }
        }
    }
}
