/*
 * Disposable, COM-exposed archive that opens named entry streams by a mode string, optionally with
 * a size, and stores streams.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.Full)]
interface IStreamArchive : System.IDisposable
{
    Stream OpenEntry(string name, string mode);
    Stream OpenEntry(string name, string mode, int size);
    void Store(Stream stream);
}
