/*
 * Disposable data source that yields content as a TextReader, a Stream or a string. Its base URI,
 * encoding, media type, name and ownership flag each have a separate get and set method.
 */
using System;
using System.IO;

internal interface IDataSource2 : IDisposable
{
    TextReader GetReader();
    Stream GetStream();
    void SetStream(Stream stream);
    string GetContent();
    void SetContent(string value);
    string GetBaseUri();
    void SetBaseUri(string value);
    string GetEncoding();
    void SetEncoding(string value);
    string GetMediaType();
    void SetMediaType(string value);
    string GetName();
    void SetName(string value);
    bool GetIsOwned();
    void SetIsOwned(bool value);
}
