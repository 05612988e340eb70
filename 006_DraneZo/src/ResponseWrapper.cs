/*
 * ResponseWrapper carries an HTTP status code together with headers, content, cookies, the request
 * options and a result Url. Headers are created the first time they are asked for. Dispose passes
 * disposal on to the content.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class ResponseWrapper : IDisposable
{
    private HttpHeaders headers;

    private HttpContent2 content;

    /// <summary>
    /// Cookies stay null until SetCookies is called; GetCookies does not create a collection.
    /// </summary>
    private System.Net.CookieCollection cookies = null;

    private HttpRequestOptions request;

    private HttpStatusCode statusCode;

    private Url result;

    public Url GetResult()
    {
        return result;
    }

    public void SetResult(Url value)
    {
        result = value;
    }

    public ResponseWrapper(HttpStatusCode stasusCode)
    {
        SetStatusCode(stasusCode);
    }

    public HttpHeaders GetData()
    {
        // The first call creates the header set and stores it, so later calls return the same
        // object.
        return headers ?? (headers = new HttpHeaders());
    }

    public HttpContent2 GetContent()
    {
        return content;
    }

    public void SetContent(HttpContent2 value)
    {
        content = value;
    }

    public System.Net.CookieCollection GetCookies()
    {
        return cookies;
    }

    public void SetCookies(System.Net.CookieCollection value)
    {
        cookies = value;
    }

    public HttpRequestOptions GetRequest()
    {
        return request;
    }

    public void SetRequest(HttpRequestOptions value)
    {
        request = value;
    }

    public HttpStatusCode GetStatusCode()
    {
        return statusCode;
    }

    public void SetStatusCode(HttpStatusCode value)
    {
        statusCode = value;
    }

    public bool IsSuccessStatusCode()
    {
        // Only codes from 200 to 299 count as success: 204 passes, while 199 and 300 fail.
        if ((int)GetStatusCode() >= 200)
        {
            return (int)GetStatusCode() < 300;
        }
        return false;
    }

    protected void Dispose9(bool disposing)
    {
        // Content is disposed only when disposing is true and content is set; other fields are
        // left alone.
        if (disposing && GetContent() != null)
        {
            GetContent().Dispose();
        }
    }

    public void Dispose()
    {
        Dispose9(disposing: true);
        // SuppressFinalize follows the disposal, so the runtime will not queue this object for
        // finalization.
        GC.SuppressFinalize(this);
    }
}
