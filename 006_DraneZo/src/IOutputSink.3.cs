/*
 * Disposable output holder with get and set pairs for a TextWriter, a Stream, a file name and a
 * content type.
 */
using System;
using System.IO;

internal interface IOutputSink : IDisposable
{
    TextWriter GetWriter();

    void SetWriter(TextWriter writer);

    Stream GetStream();

    void SetStream(Stream stream);

    string GetFileName();

    void SetFileName(string fileName);

    string GetContentType();

    void SetContentType(string contentType);
}
