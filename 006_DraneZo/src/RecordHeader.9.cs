/*
 * A mutable record that pairs 16-bit unsigned flags with a byte payload.
 */
using System;
using System.Resources;
using System.Drawing.Imaging;

internal sealed class RecordHeader
{
    public ushort Flags;
    public byte[] Payload;
}
