/*
 * Reports a usage event as a GET request. The query string holds a fixed site id, a record flag,
 * and the given category, action and name. The response stream is opened and disposed without
 * being read. The method returns an empty string on success, and request errors propagate because
 * nothing is caught.
 */
using System.Net;
using System.IO;

namespace PDFConverter
{
    class Analytics
    {
        /// <summary>
        /// Taken from the AnalyticsUrl app setting when present, otherwise from a built-in
        /// fallback; read once when the class is first used.
        /// </summary>
        private static string m_url = System.Configuration.ConfigurationManager.AppSettings["AnalyticsUrl"] ?? "http://stats.example/matomo.php";
        private static int m_idsite = 1;//对应网站的id
        private static int m_rec = 1;//必须的参数，并设置1为 true
        public static string SendEvent(string cate, string action, string name)
        {
            string result = "";
            // The arguments are concatenated as given, so they must already be URL-safe; e_v is
            // fixed at "1".
            string url = m_url + "?idsite=" + m_idsite.ToString() +
                      "&rec=" + m_rec.ToString() +
                      "&e_c=" + cate +
                      "&e_a=" + action +
                      "&e_n=" + name +
                      "&e_v=" + "1";
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url) as HttpWebRequest;
                req.Method = "GET";
                req.UserAgent = DefaultUserAgent;
                using (HttpWebResponse res = (HttpWebResponse)req.GetResponse() as HttpWebResponse)
                using (Stream receiveStream = res.GetResponseStream())
                {
                }
            }
            finally
            {
            }

            return result;
        }

        /// <summary>
        /// Sent as the User-Agent header of every event request.
        /// </summary>
        private static readonly string DefaultUserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";

    }
}
