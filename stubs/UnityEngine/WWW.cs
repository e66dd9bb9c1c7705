// Stand-in for UnityEngine's WWW on HttpClient: the download starts when the object is made and
// runs in the background; a coroutine that yields it resumes once isDone. file:// URLs read the
// file. error is null on success, else the failure (an HTTP status such as "404 Not Found").
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        private volatile bool finished;
        private byte[] data = new byte[0];
        private string failure;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(Download);
        }

        public string url { get; }

        public bool isDone
        {
            get { return finished; }
        }

        public string error
        {
            get { return finished ? failure : null; }
        }

        public byte[] bytes
        {
            get { return finished ? data : new byte[0]; }
        }

        public string text
        {
            get
            {
                byte[] content = bytes;
                using (StreamReader reader = new StreamReader(new MemoryStream(content), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private async Task Download()
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    data = await File.ReadAllBytesAsync(uri.LocalPath);
                }
                else
                {
                    using (HttpResponseMessage response = await client.GetAsync(uri))
                    {
                        data = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            finally
            {
                finished = true;
            }
        }
    }
}
