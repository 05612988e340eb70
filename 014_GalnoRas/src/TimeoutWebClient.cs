/*
 * A WebClient that applies one fixed timeout to every request it creates.
 */
using System;
using System.Net;

internal sealed class TimeoutWebClient : WebClient
{
    private readonly TimeSpan _timeout;
    public TimeoutWebClient(TimeSpan timeout)
    {
        _timeout = timeout;
    }

    protected override WebRequest GetWebRequest(Uri address)
    {
        WebRequest request = base.GetWebRequest(address);
        if (request != null)
        {
            // Timeout is in milliseconds; 30 seconds, for example, becomes 30000.
            request.Timeout = (int)_timeout.TotalMilliseconds;
        }
        return request;
    }
}
