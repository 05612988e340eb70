/*
 * Public fields for an int index and length and a long position.
 */
using System;

#nullable disable
internal sealed class OffsetInfo
{
  public int Index;
  public int Length;
  public long Position;
}
