// Stand-in for Unity's WWW and WWWForm: a real HTTP GET, or a form POST
// (application/x-www-form-urlencoded). The request is made at once, so it is done before the
// next frame, as a fast local answer would be under Unity's real-time frames.
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace UnityEngine {
    public class WWWForm {
        internal readonly NameValueCollection fields = new NameValueCollection();

        public void AddField(string fieldName, string value) { fields.Add(fieldName, value); }
    }

    public class WWW : IDisposable {
        bool done;
        string failure;
        byte[] body;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form) {
            this.url = url;
            Fetch(form);
        }

        public string url { get; private set; }
        public bool isDone { get { return done; } }

        // null on success, else what went wrong ("404 Not Found", or the failure's message).
        public string error { get { return done ? failure : null; } }
        public byte[] bytes { get { return done && body != null ? body : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public void Dispose() { }

        void Fetch(WWWForm form) {
            try {
                using (var client = new WebClient()) {
                    client.Proxy = null;
                    body = form == null ? client.DownloadData(url) : client.UploadValues(url, "POST", form.fields);
                }
            } catch (WebException e) {
                var response = e.Response as HttpWebResponse;
                failure = response != null ? (int)response.StatusCode + " " + response.StatusDescription : e.Message;
            } catch (Exception e) {
                failure = e.Message;
            }
            done = true;
        }
    }
}
