/*
 * A disposable factory that opens named streams with a mode string, optionally with a buffer size,
 * and takes streams back through ReleaseStream.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IStreamFactory : IDisposable
{
    Stream OpenStream(string name, string mode);

    Stream OpenStreamWithBuffer(string name, string mode, int bufferSize);

    void ReleaseStream(Stream stream);
}
