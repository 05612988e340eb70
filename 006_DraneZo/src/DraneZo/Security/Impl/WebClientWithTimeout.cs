/*
 * A WebClient that sets the constructor's timeout, in milliseconds as WebRequest.Timeout takes it,
 * on every request it creates; a null request from the base class is returned unchanged.
 */
using System;
using System.Net;

namespace DraneZo.Security.Impl
{
    public class WebClientWithTimeout : WebClient
    {
        private readonly int timeout;

        public WebClientWithTimeout(int timeout)
        {
            this.timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest wr = base.GetWebRequest(address);
            if (wr != null)
            {
                wr.Timeout = timeout;
            }
            return wr;
        }
    }
}
