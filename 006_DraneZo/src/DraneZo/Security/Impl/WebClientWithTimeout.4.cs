/*
 * Makes WebClient requests use a timeout chosen by the caller, applying it to every request the
 * base class creates.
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
            var request = base.GetWebRequest(address);
            if (request != null)
            {
                // WebRequest.Timeout is in milliseconds, so 5000 ends a request after five
                // seconds.
                request.Timeout = _timeout;
            }

            return request;
        }
    }
}
