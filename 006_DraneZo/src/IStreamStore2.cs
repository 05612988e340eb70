/*
 * Disposable COM-visible store that opens named streams by mode, optionally with a buffer size,
 * and closes them.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IStreamStore2 : IDisposable
{
    Stream OpenStream(string name, string mode);

    Stream OpenStream(string name, string mode, int bufferSize);

    void CloseStream(Stream stream);
}
