/*
 * Disposable bundle of a TextWriter, a Stream, a path and a name, each with its own getter and
 * setter.
 */
using System;
using System.IO;

internal interface IStreamHolder : IDisposable
{
    TextWriter GetWriter();

    void SetWriter(TextWriter writer);

    Stream GetStream();

    void SetStream(Stream stream);

    string GetPath();

    void SetPath(string path);

    string GetName();

    void SetName(string name);
}
