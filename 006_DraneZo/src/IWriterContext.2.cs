/*
 * Disposable output context holding a TextWriter, a Stream, a file name and a path, each with a
 * getter and a setter.
 */
using System;
using System.IO;

internal interface IWriterContext : System.IDisposable
{
    System.IO.TextWriter GetWriter();
    void SetWriter(TextWriter writer);
    Stream GetStream();
    void SetStream(Stream stream);
    string GetFileName();
    void SetFileName(string fileName);
    string GetPath();
    void SetPath(string path);
}
