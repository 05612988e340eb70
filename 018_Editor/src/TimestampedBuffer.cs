/*
 * Holds a byte array slice and its creation time, set one tick past the UTC time at construction.
 */
using System;

internal sealed class TimestampedBuffer
{
    public byte[] data;


    public int offset;


    public int length;


    public DateTime created = DateTime.UtcNow.AddTicks(1);
}
