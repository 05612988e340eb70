/*
 * Encodes a Header as the payload of record type 457: three 4-byte integers, followed by the blvg
 * string when it is present. The header's blvi flags are updated in place before they are written.
 */
using System;

internal sealed class SerializedRecord : RecordBase
{
    internal SerializedRecord(Header header)
    {
        syh = 457;
        int size = 12;
        // Bit 16 (0x10) is cleared and then set only when blvg exists, so the written flag always
        // matches whether a string follows.
        header.blvi &= -17;
        if (header.blvg != null)
        {
            header.blvi |= 16;
            // Reserves 4 bytes plus 2 per character. For example, blvg "abc" gives 12 + 4 + 6 = 22
            // bytes in total.
            size += 4 + header.blvg.Length * 2;
        }

        syg = new byte[size];
        int offset = 0;
        Array.Copy(BitConverter.GetBytes(header.blvi), 0, syg, offset, 4);
        offset += 4;
        Array.Copy(BitConverter.GetBytes(header.blvf), 0, syg, offset, 4);
        offset += 4;
        Array.Copy(BitConverter.GetBytes(header.blvh), 0, syg, offset, 4);
        offset += 4;
        if (header.blvg != null)
        {
            BinaryRecordCodec.WriteEmptyableString(syg, offset, header.blvg);
        }
    }
}
