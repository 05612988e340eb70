/*
 * Holds a byte buffer with an offset, a length and a timestamp.
 */
using System;

#nullable disable
internal sealed class StreamSegment
{
  public byte[] Data;
  public int Offset;
  public int Length;
  public DateTime Timestamp;
}
