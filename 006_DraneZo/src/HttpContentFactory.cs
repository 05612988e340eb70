/*
 * Builds ContentResponse objects from a link, from text or from a stream. A string address is
 * first resolved into a Hyperlink2 against the current working directory, and that link's Href is
 * handed to TextContentResponse. Each CreateWithType overload delegates to the Create overload
 * with the same parameters and then sets the Content-Type header to the form-url-encoded value.
 * The overloads that take an address or a separate link throw ArgumentNullException for a null one
 * before any response is built.
 */
using System.IO;
using System.Net;
internal static class HttpContentFactory
{
    /// <summary>
    /// Unlike the other overloads, this one wraps the link as-is with no null check.
    /// </summary>
    public static ContentResponse Create(Hyperlink2 link) { return new ContentResponse(link); }

    public static ContentResponse CreateWithType(Hyperlink2 link) { ContentResponse response = Create(link); response.GetHeaders()[HttpRequestHeader.ContentType] = (string)AttributeNames.ContentTypes.FormUrlEncoded; return response; }

    public static ContentResponse Create(string text, string address)
    {
        if (address == null) throw new System.ArgumentNullException(StringTable5.Lookup(-845110558), StringTable5.Lookup(-845110537));
        // The base is read from the process's working directory at call time and ends with the
        // platform separator; on Unix, a directory of /srv/app gives the base /srv/app/.
        string baseDirectory = Directory.GetCurrentDirectory(); char separator = Path.DirectorySeparatorChar; return new TextContentResponse(text, new Hyperlink2(address, baseDirectory + separator.ToString()).Href);
    }

    public static ContentResponse Create(string text, Hyperlink2 link)
    {
        if (link == null) throw new System.ArgumentNullException(StringTable5.Lookup(-845110648), StringTable5.Lookup(-845110537));
        return new TextContentResponse(text, link.Href);
    }

    /// <summary>
    /// Same resolution as the text overload, but the body comes from the stream.
    /// </summary>
    public static ContentResponse Create(Stream stream, string address) { if (address == null) throw new System.ArgumentNullException(StringTable5.Lookup(-845110627), StringTable5.Lookup(-845110537)); string baseDirectory = Directory.GetCurrentDirectory(); char separator = Path.DirectorySeparatorChar; return new TextContentResponse(stream, new Hyperlink2(address, baseDirectory + separator.ToString()).Href); }

    /// <summary>
    /// The link's Href is used directly, with no working-directory resolution.
    /// </summary>
    public static ContentResponse Create(Stream stream, Hyperlink2 link) { if (link == null) throw new System.ArgumentNullException(StringTable5.Lookup(-845110622), StringTable5.Lookup(-845110537)); return new TextContentResponse(stream, link.Href); }

    public static ContentResponse CreateWithType(string text, string address) { ContentResponse response = Create(text, address); response.GetHeaders()[HttpRequestHeader.ContentType] = (string)AttributeNames.ContentTypes.FormUrlEncoded; return response; }

    public static ContentResponse CreateWithType(string text, Hyperlink2 link) { ContentResponse response = Create(text, link); response.GetHeaders()[HttpRequestHeader.ContentType] = (string)AttributeNames.ContentTypes.FormUrlEncoded; return response; }

    public static ContentResponse CreateWithType(Stream stream, string address) { ContentResponse response = Create(stream, address); response.GetHeaders()[HttpRequestHeader.ContentType] = (string)AttributeNames.ContentTypes.FormUrlEncoded; return response; }

    public static ContentResponse CreateWithType(Stream stream, Hyperlink2 link) { ContentResponse response = Create(stream, link); response.GetHeaders()[HttpRequestHeader.ContentType] = (string)AttributeNames.ContentTypes.FormUrlEncoded; return response; }
}
