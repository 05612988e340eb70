/*
 * A WebClient that applies the timeout given at construction, in milliseconds, to each request it
 * creates; a null request from the base is returned unchanged.
 */
using System;
using System.Net;

namespace DraneZo.Security.Impl
{
    public class WebClientWithTimeout : WebClient
    {
        private readonly int _timeout;

        public WebClientWithTimeout(int timeout)
        {
            _timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest wr = base.GetWebRequest(address);

            if (wr != null)
            {
                wr.Timeout = _timeout;
            }

            return wr;
        }
    }
}
