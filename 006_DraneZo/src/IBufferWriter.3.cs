/*
 * Disposable buffer contract for writing bytes or ushorts, reading, flushing, and seeking to an
 * integer offset.
 */
using System;

#nullable disable
internal interface IBufferWriter : IDisposable
{
  void Write(byte[] p0);

  void Write(ushort[] p0);

  void Read(
    byte[] p0,
    out int p1);

  void Flush();

  void Seek(int p0);

  bool CanRead();

  bool CanWrite();
}
