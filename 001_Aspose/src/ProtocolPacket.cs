/*
 * Builds a two-byte block tagged 443 that holds a ushort in the machine's byte order.
 */
#pragma warning disable CS1591

using System;

internal sealed class ProtocolPacket : TaggedBlock
{
    internal ProtocolPacket(ushort wVal)
    {
        SetTag((short)443);
        SetSize((short)2);
        Data = new byte[GetSize()];
        Array.Copy(BitConverter.GetBytes(wVal), 0, Data, 0, 2);
    }
}
