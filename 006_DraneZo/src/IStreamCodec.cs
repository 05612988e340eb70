/*
 * Disposable stream codec with input and output sizes and a filter. It supports buffer reads and
 * writes, flush, finish and reset, and a check for more data.
 */
using System;
internal interface IStreamCodec : IDisposable
{
    int GetInputSize();
    int GetOutputSize();
    IDataProcessor GetFilter();
    int Read(byte[] buffer);
    void Write(byte[] buffer);
    void Flush();
    void Finish();
    void Reset();
    bool HasMore();
}
