/*
 * Disposable holder whose TextWriter, Stream, text and path can each be read and replaced.
 */
using System;
using System.IO;

interface ITextStreamHolder : IDisposable
{
    TextWriter GetWriter();

    void SetWriter(TextWriter writer);

    Stream GetStream();

    void SetStream(Stream stream);

    string GetText();

    void SetText(string text);

    string GetPath();

    void SetPath(string path);
}
