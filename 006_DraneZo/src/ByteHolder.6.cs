/*
 * A mutable holder that exposes one public byte array field, Bytes.
 */
using System.Resources;
using DraneZo;

internal sealed class ByteHolder
{
    public byte[] Bytes;
}
