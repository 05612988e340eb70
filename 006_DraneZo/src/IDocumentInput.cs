/*
 * Disposable document input offering a reader and stream access, plus a file name, path, MIME
 * type, encoding, password and open flag. Each of these has a get and set pair, except the reader,
 * which is read-only.
 */
using System;
using System.IO;

internal interface IDocumentInput : IDisposable
{
    TextReader GetReader();
    Stream GetStream();
    void SetStream(Stream stream);
    string GetFileName();
    void SetFileName(string fileName);
    string GetFilePath();
    void SetFilePath(string filePath);
    string GetMimeType();
    void SetMimeType(string mimeType);
    string GetEncoding();
    void SetEncoding(string encoding);
    string GetPassword();
    void SetPassword(string password);
    bool IsOpen();
    void SetOpen(bool open);
}
