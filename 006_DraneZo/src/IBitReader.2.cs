/*
 * Declares a disposable reader with position, length, a settable ushort table, byte reads that
 * also report code and length, alignment, skipping and an end-of-stream check.
 */
using System;

internal interface IBitReader : System.IDisposable
{
    int GetPosition();

    int GetLength();

    ISampleSource GetCodec();

    void SetTable(ushort[] table);

    byte ReadByte(out int code, out int length);

    void Reset();

    void AlignToByte();

    void Skip();

    bool IsEndOfStream();
}
