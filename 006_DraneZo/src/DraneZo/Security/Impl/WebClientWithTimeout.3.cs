using System;
using System.Net;

namespace DraneZo.Security.Impl;

/// <summary> 
/// A WebClient derivative for async HTTP GET with timeout support.
/// </summary>
public class WebClientWithTimeout : WebClient
{
    /// <summary>
    /// The value is in milliseconds. For example, 30000 is 30 seconds.
    /// </summary>
    private readonly int timeout;

    /// <summary> 
    /// Creates an instance 
    /// </summary>
    /// <param name="timeout">The timeout in milliseconds to be applied for HTTP operation.</param>
    public WebClientWithTimeout(int timeout)
    {
        this.timeout = timeout;
    }

    /// <summary>
    /// Gets the web request.
    /// </summary>
    /// <param name="address">The address.</param>
    protected override WebRequest GetWebRequest(Uri address)
    {
        var result = base.GetWebRequest(address);
        // The timeout is set only when a request was created, and it applies to every request this
        // client makes.
        if (result != null)
        {
            result.Timeout = timeout;
        }

        return result;
    }
}
