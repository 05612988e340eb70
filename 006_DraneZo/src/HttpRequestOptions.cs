/*
 * Carries the settings of one HTTP request: method, URL, headers, content, timeout, cancellation
 * token, credentials and cookies. These are held in plain fields with get and set pairs. The
 * constructor stores the URL and sets the timeout to 100 seconds. Disposing the options also
 * disposes the attached content.
 */
using System;
using System.Net;
using System.Threading;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Internal)]
internal class HttpRequestOptions : System.IDisposable
{
    private HeaderCollection headers;
    private HttpMethod method;
    private Url url;
    private HttpContent2 content;
    private System.TimeSpan timeout;
    private System.Threading.CancellationToken cancellation;
    private System.Net.ICredentials credentials;
    private System.Net.CookieContainer cookies;
    private bool disposed;

    public HttpRequestOptions(Url url)
    {
        SetSettings(url);
        SetTimeout(System.TimeSpan.FromSeconds(100d));
    }

    public HttpMethod GetHandler()
    {
        return method;
    }

    public void SetHandler(HttpMethod value)
    {
        method = value;
    }

    public Url GetSettings()
    {
        return url;
    }

    public void SetSettings(Url value)
    {
        url = value;
    }

    /// <summary>
    /// Headers are created on first access, so this never returns null, and later calls return the
    /// same collection.
    /// </summary>
    public HeaderCollection GetHeaders()
    {
        if (headers == null)
        {
            headers = new HeaderCollection();
        }
        return headers;
    }

    public HttpContent2 GetHttpClient()
    {
        return content;
    }

    public void SetHttpClient(HttpContent2 value)
    {
        content = value;
    }

    public System.TimeSpan GetTimeout()
    {
        return timeout;
    }

    public void SetTimeout(System.TimeSpan value)
    {
        timeout = value;
    }

    public System.Threading.CancellationToken GetCancellation()
    {
        return cancellation;
    }

    public void SetCancellation(System.Threading.CancellationToken value)
    {
        cancellation = value;
    }

    public System.Net.ICredentials GetCredentials()
    {
        return credentials;
    }

    public void SetCredentials(System.Net.ICredentials value)
    {
        credentials = value;
    }

    public System.Net.CookieContainer GetCookies()
    {
        return cookies;
    }

    public void SetCookies(System.Net.CookieContainer value)
    {
        cookies = value;
    }

    /// <summary>
    /// The flag changes only through SetDisposed.
    /// </summary>
    public bool IsDisposed()
    {
        return disposed;
    }

    public void SetDisposed(bool value)
    {
        disposed = value;
    }

    /// <summary>
    /// Content is released only on the disposing path and only when some is set; a null content is
    /// skipped.
    /// </summary>
    protected virtual void Dispose6(bool disposing)
    {
        if (disposing && GetHttpClient() != null)
        {
            GetHttpClient().Dispose();
        }
    }

    public void Dispose()
    {
        Dispose6(true);
        // Tells the runtime not to run a finalizer for this object once it has been disposed.
        System.GC.SuppressFinalize(this);
    }
}
