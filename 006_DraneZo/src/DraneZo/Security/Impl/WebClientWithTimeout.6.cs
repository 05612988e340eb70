/*
 * A WebClient whose requests each get a timeout given once in the constructor.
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
            // The timeout is applied only when the base call returns a request.
            if (request != null)
            {
                request.Timeout = _timeout;
            }
            
            return request;
        }
    }
}
