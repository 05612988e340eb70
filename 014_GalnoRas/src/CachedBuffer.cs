/*
 * Holds a byte array slice plus the UTC time it was created.
 */
using System;

internal sealed class CachedBuffer
{
    public byte[] Data;
    public int Offset;
    public int Length;
    public DateTime CreatedUtc = DateTime.UtcNow.AddTicks(1);
}
