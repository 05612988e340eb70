/*
 * Disposable byte-buffer reader: fill, counted fill, remainder with out length, skip, rewind and
 * end checks.
 */
using System;

#nullable disable
internal interface IByteSink : IDisposable
{
  void ReadBit(byte[] p0);

  void ReadBits(byte[] p0, int p1);

  void ReadRemainder(byte[] p0, out int p1);

  void Rewind();

  void SkipBits(int p0);

  bool CanRead();

  bool IsAtEnd();
}
