/*
 * Disposable contract with settable TextWriter and Stream outputs plus settable source and target
 * names.
 */
using System;
using System.IO;

#pragma warning disable 1591

namespace DraneZo;

internal interface IOutputSink : IDisposable
{
    TextWriter GetWriter();

    void SetWriter(TextWriter writer);

    Stream GetStream();

    void SetStream(Stream stream);

    string GetSourceName();

    void SetSourceName(string name);

    string GetTargetName();

    void SetTargetName(string name);
}
