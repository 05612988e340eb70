/*
 * Disposable writer with height, width, layer, byte read and write, Begin and End calls, a flush
 * and a completion check.
 */
using System;

#pragma warning disable
internal interface IStreamWriter2: IDisposable
{
    int GetHeight();
    int GetWidth();
    LayerRef GetLayer();
    int Read(byte[] buffer);
    void Write(byte[] data);
    void Begin();
    void End();
    void Flush();
    bool IsComplete();
}
