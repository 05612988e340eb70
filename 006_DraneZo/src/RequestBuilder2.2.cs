/*
 * Builds one ContentResponse step by step. Create makes it from a URL, and each Add or Set call
 * changes it and returns the same builder for chaining. GetRequest returns that very instance, so
 * later builder calls still alter it.
 */
using System.Collections.Generic;

internal sealed class RequestBuilder2
{
    private readonly ContentResponse _underlyingModel;

    private RequestBuilder2(string url)
    {
        this._underlyingModel = new ContentResponse(url);
    }

    public static RequestBuilder2 Create(string url)
    {
        return new RequestBuilder2(url);
    }

    public RequestBuilder2 AddCookies(System.Net.CookieCollection cookies)
    {
        // The cookie container is created on first use, so cookies added over several calls
        // collect in one container.
        if (this._underlyingModel.cmda() == null)
        {
            this._underlyingModel.cmdb(new System.Net.CookieContainer());
        }
        this._underlyingModel.cmda().Add(cookies);
        return this;
    }

    public RequestBuilder2 AddHeaders(Dictionary<string, string> headers)
    {
        foreach (KeyValuePair<string, string> header in headers)
        {
            this._underlyingModel.cmcr().Add(header.Key, header.Value);
        }
        return this;
    }

    public RequestBuilder2 SetContent(CaseInsensitiveToken content)
    {
        this._underlyingModel.cmco(content);
        return this;
    }

    public ContentResponse GetRequest()
    {
        return this._underlyingModel;
    }
}
