/*
 * Disposable byte source with position and length, byte-array read and write, a reader, and reset,
 * flush and truncate, plus a read-only check.
 */
using System;

internal interface IByteSource : IDisposable
{
    int GetPosition();
    int GetLength();
    EntryCursor GetReader();
    int Read(byte[] p0);
    void Write(byte[] p0);
    void Reset();
    void Flush();
    void Truncate();
    /// <summary>
    /// Lets a caller check before Write or Truncate whether the source accepts changes.
    /// </summary>
    bool IsReadOnly();
}
