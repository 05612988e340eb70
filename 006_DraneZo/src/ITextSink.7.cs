/*
 * Disposable output target holding a TextWriter, an output Stream, a title and an author, each
 * replaceable.
 */
using System;
using System.IO;

internal interface ITextSink : IDisposable
{
    TextWriter GetWriter();
    void SetWriter(TextWriter p0);
    Stream GetOutputStream();
    void SetOutputStream(Stream p0);
    string GetTitle();
    void SetTitle(string p0);
    string GetAuthor();
    void SetAuthor(string p0);
}
