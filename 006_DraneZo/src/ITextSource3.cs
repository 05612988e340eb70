/*
 * Disposable text source that exposes its content as a reader, stream or string. It also has
 * get/set encoding, URI, content type, owner and an enabled flag. IStreamFactory.Create takes
 * matching address, text, encoding, content type and owner strings.
 */
using System.Collections.Generic;
using System.IO;

internal interface ITextSource3 : System.IDisposable
{
    TextReader GetReader();
    Stream GetStream();
    void SetStream(Stream stream);
    string GetText();
    void SetText(string text);
    string GetEncoding();
    void SetEncoding(string encoding);
    string GetUri();
    void SetUri(string uri);
    string GetContentType();
    void SetContentType(string contentType);
    string GetOwner();
    void SetOwner(string owner);
    bool IsEnabled();
    void SetEnabled(bool enabled);
}

/// <summary>
/// COM-visible callback that receives a list of aba items together with a ywo context.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.All)]
internal delegate void LayoutHandler(System.Collections.Generic.IList<aba> items, ywo context);
