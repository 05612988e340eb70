/*
 * Disposable writer host holding a text writer, an output stream, an output name and an encoding
 * name, each with a getter and a setter.
 */
using System;
using System.IO;

using DraneZo;

internal interface IWriterHost : IDisposable
{
    System.IO.TextWriter GetWriter();

    void SetWriter(System.IO.TextWriter writer);

    System.IO.Stream GetOutputStream();

    void SetOutputStream(System.IO.Stream stream);

    string GetOutputName();

    void SetOutputName(string name);

    string GetEncodingName();

    void SetEncodingName(string name);
}
