/*
 * Disposable, COM-visible contract that opens named streams with a mode, optionally buffered with
 * a given size, and saves streams.
 */
using System;
using System.IO;

[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ComponentVersion(global::AttributeTarget.dw4)]
internal interface LocaleRef : IDisposable
{
    Stream OpenStream(string name, string mode);
    Stream OpenStreamBuffered(string name, string mode, global::System.Int32 bufferSize);
    void SaveStream(Stream stream);
}
