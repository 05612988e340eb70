/*
 * Disposable, cloneable cursor over bytes with indexed reads, in-place updates and compaction.
 */
using System;

internal interface IByteCursor : IDisposable
{
    int GetPosition();

    void ReadByteAt(int index, out byte value);

    void UpdateByteAt(int index, ref byte value);

    void Compact();

    IByteCursor Clone();
}
