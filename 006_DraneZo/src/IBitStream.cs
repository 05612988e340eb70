/*
 * Declares a disposable stream contract: bit count, indexed byte read and peek, flush, and view
 * creation.
 */
using System;
using System.Runtime.CompilerServices;

#nullable disable
internal interface IBitStream : IDisposable
{
  int ReadBitCount();

  void TryReadByte(int index, out byte value);

  void PeekByte(int index, ref byte value);

  void Flush();

  IBitStream CreateView();
}
