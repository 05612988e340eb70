/*
 * Disposable session that registers and unregisters Callback instances, gives read, write and
 * buffer streams, reports a length and an INamedValueMap identity, and writes a Stream through an
 * IStreamFilter2 with a map.
 */
using System.IO;
using System;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IStreamSession : System.IDisposable {
    void Register(Callback p0);
    void Unregister(Callback p0);
    Stream GetReadStream();
    Stream GetWriteStream();
    INamedValueMap GetIdentity();
    long GetLength();
    Stream GetBuffer();
    void Write(IStreamFilter2 p0, INamedValueMap p1, Stream p2);
}
