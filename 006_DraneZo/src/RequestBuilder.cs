/*
 * Fills a single HttpRequestOptions for one URL. Each With* call changes that object and returns
 * the same builder, and GetRequest hands the object back.
 */
using System.Net;
using System.Collections.Generic;

internal sealed class RequestBuilder
{
    private readonly HttpRequestOptions options;
    private RequestBuilder(string url)
    {
        options = new HttpRequestOptions(url);
    }
    public static RequestBuilder FromUrl(string url)
    {
        return new RequestBuilder(url);
    }
    public RequestBuilder WithCookies(CookieCollection cookies)
    {
        // The cookie container is created on first use, so repeated calls add to one container.
        if (options.GetCookies() == null)
        {
            options.SetCookies(new CookieContainer());
        }
        options.GetCookies().Add(cookies);
        return this;
    }
    public RequestBuilder WithHeaders(Dictionary<string, string> headers)
    {
        foreach (KeyValuePair<string, string> header in headers)
        {
            options.GetHeaders().Add(header.Key, header.Value);
        }
        return this;
    }
    public RequestBuilder WithBody(HttpMethod method)
    {
        options.SetHandler(method);
        return this;
    }
    /// <summary>
    /// Returns the builder's own options object, so later With* calls still change it.
    /// </summary>
    public HttpRequestOptions GetRequest()
    {
        return options;
    }
}
