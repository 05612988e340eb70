/*
 * A COM-visible, disposable package that opens named entries by content type, optionally with a
 * compression level, and saves itself to a stream.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.IInspectable)]
internal interface IPackageStore
    : IDisposable
{
    Stream OpenEntry(string name, string contentType);

    Stream OpenEntry(string name, string contentType, int compressionLevel);

    void Save(Stream output);
}
