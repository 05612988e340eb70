/*
 * Builds HttpRequestOptions either directly from a Url or as a ContentLocatedRequest that pairs
 * string or stream content with a base URI. A string base is combined with the current working
 * directory plus a directory separator before its Href is taken. A Url base is used through its
 * Href alone. A null base throws ArgumentNullException. Each CreateWithContentType overload calls
 * the matching Create and then sets the Content-Type header.
 */
using System;
using System.IO;
using System.Net;

internal static class RequestFactory2
{
    public static HttpRequestOptions Create(Url url)
    {
        return new HttpRequestOptions(url);
    }

    public static HttpRequestOptions CreateWithContentType(Url url)
    {
        HttpRequestOptions request = Create(url);
        // The Content-Type value comes from Config2.Tokens.Token08, the same value in every
        // overload.
        request.GetHeaders()[HttpRequestHeader.ContentType] = Config2.Tokens.Token08;
        return request;
    }

    public static HttpRequestOptions Create(string content, string baseUri)
    {
        if (baseUri == null)
        {
            // The parameter name and message both come from StringDecoder2. Only baseUri is
            // checked for null, not content.
            throw new ArgumentNullException(StringDecoder2.GetString(1580273287), StringDecoder2.GetString(1580273304));
        }
        // The working directory is read at call time, so the same string base can give different
        // Href values if the process changes directory.
        string currentDirectory = Directory.GetCurrentDirectory();
        char separator = Path.DirectorySeparatorChar;
        return new ContentLocatedRequest(content, new Url(baseUri, string.Concat(currentDirectory, separator.ToString())).Href);
    }

    public static HttpRequestOptions Create(string content, Url baseUri)
    {
        if (baseUri == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580273337), StringDecoder2.GetString(1580273304));
        }
        // A Url base goes in through its Href with no working-directory step.
        return new ContentLocatedRequest(content, baseUri.Href);
    }

    public static HttpRequestOptions Create(Stream content, string baseUri)
    {
        if (baseUri == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580273330), StringDecoder2.GetString(1580273304));
        }
        string currentDirectory = Directory.GetCurrentDirectory();
        char separator = Path.DirectorySeparatorChar;
        return new ContentLocatedRequest(content, new Url(baseUri, string.Concat(currentDirectory, separator.ToString())).Href);
    }

    public static HttpRequestOptions Create(Stream content, Url baseUri)
    {
        if (baseUri == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580271943), StringDecoder2.GetString(1580273304));
        }
        return new ContentLocatedRequest(content, baseUri.Href);
    }

    public static HttpRequestOptions CreateWithContentType(string content, string baseUri)
    {
        HttpRequestOptions request = Create(content, baseUri);
        request.GetHeaders()[HttpRequestHeader.ContentType] = Config2.Tokens.Token08;
        return request;
    }

    public static HttpRequestOptions CreateWithContentType(string content, Url baseUri)
    {
        HttpRequestOptions request = Create(content, baseUri);
        request.GetHeaders()[HttpRequestHeader.ContentType] = Config2.Tokens.Token08;
        return request;
    }

    public static HttpRequestOptions CreateWithContentType(Stream content, string baseUri)
    {
        HttpRequestOptions request = Create(content, baseUri);
        request.GetHeaders()[HttpRequestHeader.ContentType] = Config2.Tokens.Token08;
        return request;
    }

    public static HttpRequestOptions CreateWithContentType(Stream content, Url baseUri)
    {
        HttpRequestOptions request = Create(content, baseUri);
        request.GetHeaders()[HttpRequestHeader.ContentType] = Config2.Tokens.Token08;
        return request;
    }
}
