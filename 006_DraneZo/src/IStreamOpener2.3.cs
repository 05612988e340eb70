/*
 * Disposable opener of streams from two strings, with an extra int in one overload, and closing of
 * those streams.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Abstract)]
internal interface IStreamOpener2 : IDisposable
{
    Stream OpenStream(string p0, string p1);
    Stream OpenStreamWithBuffer(string p0, string p1, int p2);
    void CloseStream(Stream p0);
}
