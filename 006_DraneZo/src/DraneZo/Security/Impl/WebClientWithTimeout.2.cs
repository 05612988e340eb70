/*
 * Extends WebClient so that each web request it creates uses the timeout given at construction, in
 * milliseconds.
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
            // The base method can return null; in that case null is passed back unchanged.
            if (request != null)
            {
                request.Timeout = _timeout;
            }
            return request;
        }
    }
}
