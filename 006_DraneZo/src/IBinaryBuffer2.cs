/*
 * Contract for a disposable, positioned byte buffer that callers read, write, flush and reset.
 */
using System;
internal interface IBinaryBuffer2 : IDisposable {
    int GetPosition();
    int GetLength();
    IStateSet GetBuffer();
    int Read(byte[] buffer);
    void Write(byte[] buffer);
    void Flush();
    void Reset();
    void Close();
    bool IsEndOfData();
}
