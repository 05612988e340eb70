using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
internal sealed class AuthenticatedHttpHandler : BindingHost
{
    private static readonly Dictionary<string, bool> authRequiredHosts = new Dictionary<string, bool>(
        StringComparer.OrdinalIgnoreCase);

    #region Public methods

    public override void Accept(RequestContext2 context)
    {
        var token = GetCancellationToken(context);
        token.ThrowIfCancellationRequested();
        if (!ShouldTryAnonymous(context.__n96d0c27ae53213e1587cb07a()) ||
            !SendWebRequest(CreateHttpRequestDefault(context, true), context, true, token))
        {
            SendWebRequest(CreateHttpRequestDefault(context, false), context, false, token);
        }

        Dispatch(context);
    }

    #endregion

    #region Private static methods

    private static bool ShouldTryAnonymous(HttpRequestOptions options)
    {
        if (options.GetCredentials() != null || options.GetCookies() != null || options.IsDisposed())
        {
            return false;
        }

        if (options.GetHandler() == null ||
            HttpMethod.GetPrimary().Equals(options.GetHandler()) ||
            string.Equals(options.GetHandler().GetStoredValue(), StringDecoder2.DecodeString(1580393558),
                StringComparison.OrdinalIgnoreCase))
        {
            return !IsAuthRequiredCached(GetCacheKey(options.GetSettings().Protocol,
                options.GetSettings().Host));
        }

        return false;
    }

    private static bool IsAuthRequiredCached(string key)
    {
        lock (authRequiredHosts)
        {
            return authRequiredHosts.ContainsKey(key);
        }
    }

    private static void CacheAuthRequired(HttpWebRequest request, HttpWebResponse response)
    {
        if (response.StatusCode != HttpStatusCode.Unauthorized &&
            response.StatusCode != HttpStatusCode.ProxyAuthenticationRequired)
        {
            return;
        }

        var cacheKey = GetCacheKey(request.RequestUri.Scheme + StringDecoder2.DecodeString(1580706436),
            request.RequestUri.Authority);
        lock (authRequiredHosts)
        {
            if (authRequiredHosts.Count >= 256)
            {
                authRequiredHosts.Clear();
            }

            authRequiredHosts[cacheKey] = true;
        }
    }

    private static string GetCacheKey(string protocol, string host)
    {
        return protocol + StringDecoder2.DecodeString(1580385071) + host;
    }

    private static HttpWebRequest CreateHttpRequestDefault(RequestContext2 context, bool anonymous)
    {
        HttpWebRequest httpRequest =
            (HttpWebRequest)(WebRequest.Create(context.__n96d0c27ae53213e1587cb07a().GetSettings().Href));
        httpRequest.Method = context.__n96d0c27ae53213e1587cb07a().GetHandler() != null
            ? context.__n96d0c27ae53213e1587cb07a().GetHandler().GetStoredValue()
            : HttpMethod.GetPrimary().GetStoredValue();
        httpRequest.PreAuthenticate = context.__n96d0c27ae53213e1587cb07a().IsDisposed();
        httpRequest.Timeout = (int)context.__n96d0c27ae53213e1587cb07a().GetTimeout().TotalMilliseconds;
        if (anonymous)
        {
            httpRequest.AllowAutoRedirect = false;
        }
        else
        {
            httpRequest.Credentials = context.__n96d0c27ae53213e1587cb07a().GetCredentials() ??
                                      CredentialCache.DefaultCredentials;
            httpRequest.CookieContainer =
                context.__n96d0c27ae53213e1587cb07a().GetCookies() ?? new CookieContainer();
        }

        ApplyHeaders(context.__n96d0c27ae53213e1587cb07a().GetHeaders(), httpRequest);
        if (string.IsNullOrEmpty(httpRequest.Accept))
        {
            httpRequest.Accept = StringDecoder2.DecodeString(1580484190);
        }

        if (string.IsNullOrEmpty(httpRequest.UserAgent))
        {
            httpRequest.UserAgent = Config2.aisk;
        }

        return httpRequest;
    }

    private static bool SendWebRequest(
        HttpWebRequest httpRequest,
        RequestContext2 context,
        bool anonymous,
        CancellationToken token)
    {
        bool succeeded;
        try
        {
            succeeded = SendWebRequestUnwrapped(httpRequest, context, anonymous, token);
        }
        catch (Exception ex)
        {
            token.ThrowIfCancellationRequested();
            ResponseWrapper errorResponse = new ResponseWrapper(HttpStatusCode.BadRequest);
            errorResponse.SetContent(new WrappedException3(ex));
            context.__n799fcb03979c9057308ad22b(errorResponse);
            succeeded = true;
        }

        return succeeded;
    }

    private static bool SendWebRequestUnwrapped(
        HttpWebRequest httpRequest,
        RequestContext2 context,
        bool anonymous,
        CancellationToken cancellationToken)
    {
        HttpWebResponse response;
        using (cancellationToken.Register(httpRequest.Abort))
        {
            WriteRequestBody(httpRequest, context, cancellationToken);
            try
            {
                response = (HttpWebResponse)(httpRequest.GetResponse());
            }
            catch (WebException ex)
            {
                HttpWebResponse httpResponse = ex.Response as HttpWebResponse;
                if (anonymous && httpResponse != null && IsRedirectOrChallenge(httpResponse))
                {
                    CacheAuthRequired(httpRequest, httpResponse);
                    httpResponse.Close();
                    return false;
                }

                throw;
            }

            using (response)
            {
                CookieCollection cookies = response.Cookies;
                if (anonymous && (IsRedirectOrChallenge(response) ||
                                  !TryParseCookies(httpRequest, response, out cookies)))
                {
                    CacheAuthRequired(httpRequest, response);
                    return false;
                }

                using Stream responseStream = response.GetResponseStream();
                using MemoryStream memoryStream =
                    StreamFactory.CreateStream(string.Equals(httpRequest.Method, StringDecoder2.DecodeString(1580393558),
                        StringComparison.OrdinalIgnoreCase)
                        ? -1L
                        : response.ContentLength);
                DataHelpers.CopyStream(responseStream, memoryStream, cancellationToken);
                ResponseWrapper result = new ResponseWrapper(response.StatusCode);
                result.SetResult(new Url(response.ResponseUri.OriginalString));
                result.SetRequest(context.__n96d0c27ae53213e1587cb07a());
                result.SetContent(new ByteContent(StreamFactory.ToByteArray(memoryStream)));
                result.SetCookies(cookies);
                context.__n799fcb03979c9057308ad22b(result);
                CopyHeaders(response, context.__nd4c526c222663ad2c8b56b81());
            }
        }

        return true;
    }

    private static bool IsRedirectOrChallenge(HttpWebResponse response)
    {
        int num = (int)response.StatusCode;
        if (num >= 300 && num < 400 || response.StatusCode == HttpStatusCode.Unauthorized)
        {
            return true;
        }

        return response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired;
    }

    private static bool TryParseCookies(HttpWebRequest httpRequest,
        HttpWebResponse httpResponse,
        out CookieCollection cookies)
    {
        CookieContainer cookieContainer = new CookieContainer();
        string setCookieHeader = httpResponse.Headers[HttpResponseHeader.SetCookie];
        if (!string.IsNullOrEmpty(setCookieHeader))
        {
            try
            {
                cookieContainer.SetCookies(httpRequest.RequestUri, setCookieHeader);
            }
            catch (CookieException)
            {
                cookies = null;
                return false;
            }
        }

        cookies = cookieContainer.GetCookies(httpRequest.RequestUri);
        return true;
    }

    internal static CancellationToken GetCancellationToken(RequestContext2 context)
    {
        return context != null && context.__n96d0c27ae53213e1587cb07a() != null
            ? context.__n96d0c27ae53213e1587cb07a().GetCancellation()
            : CancellationToken.None;
    }

    internal static void WriteRequestBody(
        WebRequest webRequest,
        RequestContext2 context,
        CancellationToken cancellationToken)
    {
        if (!HttpMethod.GetTertiary().Equals(context.__n96d0c27ae53213e1587cb07a().GetHandler()) &&
            !HttpMethod.GetSecondary().Equals(context.__n96d0c27ae53213e1587cb07a().GetHandler()))
        {
            return;
        }

        if (context.__n96d0c27ae53213e1587cb07a().GetHttpClient() == null)
        {
            return;
        }

        ApplyHeaders(context.__n96d0c27ae53213e1587cb07a().GetHttpClient().bfbj(), webRequest);
        cancellationToken.ThrowIfCancellationRequested();
        using (Stream requestStream = webRequest.GetRequestStream())
        {
            byte[] data = context.__n96d0c27ae53213e1587cb07a().GetHttpClient().bfbn(cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            requestStream.Write(data, 0, data.Length);
        }
    }

    internal static void CopyHeaders(WebResponse webResponse, ResponseWrapper response)
    {
        foreach (string key in webResponse.Headers.Keys)
        {
            response.GetData().Add(key, webResponse.Headers.Get(key));
        }
    }

    internal static void ApplyHeaders(WebHeaderCollection source, WebRequest targetRequest)
    {
        foreach (string key in source.Keys)
        {
            if (!WebHeaderCollection.IsRestricted(key))
            {
                targetRequest.Headers.Set(key, source[key]);
            }
            else
            {
                HttpWebRequest httpRequest = targetRequest as HttpWebRequest;
                if (httpRequest == null)
                {
                    continue;
                }

                if (key == StringDecoder2.DecodeString(1580484385))
                {
                    httpRequest.Accept = source[key];
                }
                else if (key == StringDecoder2.DecodeString(1580484404))
                {
                    httpRequest.UserAgent = source[key];
                }
                else if (key == StringDecoder2.DecodeString(1580270416))
                {
                    httpRequest.ContentType = source[key];
                }
                else if (key == StringDecoder2.DecodeString(1580273018))
                {
                    httpRequest.Expect = source[key];
                }
                else if (key == StringDecoder2.DecodeString(1580272905))
                {
                    httpRequest.Referer = source[key];
                }
            }
        }
    }

    #endregion
}
