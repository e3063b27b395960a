// Stand-in for the engine's WWW download: the transfer (file:// from disk, http:// and https://
// over the network) runs off the main thread; a coroutine that yields the WWW resumes once it is
// done. On success `error` is null and `bytes` holds the body; on failure `error` says why.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Http = new HttpClient();

        private readonly string m_Url;
        private volatile bool m_Done;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;

        public WWW(string url)
        {
            m_Url = url;
            Task.Run(() => Download());
        }

        public override bool keepWaiting
        {
            get { return !m_Done; }
        }

        /// <summary>The downloaded bytes (empty until done or on failure).</summary>
        public byte[] bytes
        {
            get { return m_Done ? m_Bytes : new byte[0]; }
        }

        /// <summary>Null while running and on success; the reason on failure.</summary>
        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public void Dispose()
        {
        }

        private void Download()
        {
            try
            {
                var uri = new Uri(m_Url);
                if (uri.IsFile)
                {
                    m_Bytes = File.ReadAllBytes(uri.LocalPath);
                }
                else
                {
                    using (var response = s_Http.GetAsync(uri).GetAwaiter().GetResult())
                    {
                        if (!response.IsSuccessStatusCode)
                            m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        else
                            m_Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    }
                }
            }
            catch (Exception e)
            {
                m_Bytes = new byte[0];
                m_Error = e.Message;
            }
            finally
            {
                m_Done = true;
            }
        }
    }
}
