/*
 * Describes a disposable resource location with a reader, a settable stream, and paired getters
 * and setters for file name, content type, encoding, URI, charset and an open flag.
 */
using System;
using System.IO;

internal interface IUrl : IDisposable
{
    TextReader GetReader();
    Stream GetStream();
    void SetStream(Stream stream);
    string GetFileName();
    void SetFileName(string fileName);
    string GetContentType();
    void SetContentType(string contentType);
    string GetEncoding();
    void SetEncoding(string encoding);
    string GetUri();
    void SetUri(string uri);
    string GetCharset();
    void SetCharset(string charset);
    bool IsOpen();
    void SetOpen(bool open);
}
