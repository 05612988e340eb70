/*
 * Checks the header of a length-prefixed binary block and returns the payload at its end, or null
 * when any check fails. The header is read in little-endian order through BinaryReader, with
 * fixed-size fields skipped and length-prefixed fields jumped over. The format identifier decides
 * whether extra sections come before the payload. Flags can reject the block or cause every
 * payload byte to be XORed in place.
 */
using System.IO;

internal sealed class EmbeddedDataDecoder
{
    /// <summary>
    /// Extracts the payload of an embedded data block.
    /// Returns null when the block is not recognized.
    /// </summary>
    public static byte[] ExtractPayload(byte[] data)
    {
        // Check if we have data
        if (data == null || data.Length == 0)
        {
            return null;
        }

        using var buffer = new MemoryStream(data);
        using var reader = new BinaryReader(buffer);

        // The first 32-bit value must equal the whole array length; a 100-byte array must begin
        // with 100.
        if (reader.ReadInt32() != reader.BaseStream.Length)
        {
            return null;
        }

        int originalLength = reader.ReadInt32();
        // Only three exact identifiers are accepted; any other value ends the parse with null.
        var procId = GetPayloadFormat(reader.ReadInt32());
        if (procId == PayloadFormat.Unknown)
        {
            return null;
        }

        int flags = reader.ReadInt32();
        reader.BaseStream.Position += 18;

        // Check the signature
        if (reader.ReadInt16() != 20556)
        {
            return null;
        }

        reader.BaseStream.Position += 46;

        short cipher232Length = reader.ReadInt16();
        // Each length-prefixed field is skipped together with two further bytes after it.
        reader.BaseStream.Position += cipher232Length + 2;

        short cipher4Length = reader.ReadInt16();
        reader.BaseStream.Position += cipher4Length + 2;

        short charstringsKeyLength = reader.ReadInt16();
        reader.BaseStream.Position += charstringsKeyLength + 2;

        short type2KeyLength = reader.ReadInt16();
        reader.BaseStream.Position += type2KeyLength;

        // Both compressed formats carry one more length-prefixed section; only PureLzh then
        // carries a further keyed section and a 32-bit length block.
        if (procId == PayloadFormat.Lzh || procId == PayloadFormat.PureLzh)
        {
            reader.BaseStream.Position += 2;

            short unknownLength = reader.ReadInt16();
            reader.BaseStream.Position += unknownLength;

            if (procId == PayloadFormat.PureLzh)
            {
                reader.BaseStream.Position += 10;

                short keyLength = reader.ReadInt16();
                reader.BaseStream.Position += keyLength;

                reader.BaseStream.Position += 4;

                int fontLength = reader.ReadInt32();
                reader.BaseStream.Position += fontLength;
            }
        }

        // Check if we read everything
        if (reader.BaseStream.Position + originalLength != reader.BaseStream.Length)
        {
            return null;
        }

        if (BitUtil.TestBits(flags, 4))
        {
            return null;
        }

        // Get correct data part
        byte[] output = reader.ReadBytes(originalLength);

        // When this flag is set, the payload is XORed in place before it is returned.
        if (BitUtil.TestBits(flags, 0x10000000))
        {
            XorDecode(output);
        }

        return output;
    }

    /// <summary>
    /// Determines the payload format from its identifier.
    /// </summary>
    private static PayloadFormat GetPayloadFormat(int procID)
    {
        int bitMask0 = 65536;   //00000000,00000001,00000000,00000000
        int bitMask1 = 131073;  //00000000,00000010,00000000,00000001
        int bitMask2 = 131074;  //00000000,00000010,00000000,00000010

        if (procID == bitMask0)
        {
            return PayloadFormat.Uncompressed;
        }
        else if (procID == bitMask1)
        {
            return PayloadFormat.Lzh;
        }
        else if (procID == bitMask2)
        {
            return PayloadFormat.PureLzh;
        }
        else
        {
            return PayloadFormat.Unknown;
        }
    }

    /// <summary>
    /// XORs every byte of the array with 0x50.
    /// </summary>
    private static void XorDecode(byte[] ba)
    {
        for (int i = 0; i < ba.Length; i++)
        {
            ba[i] = (byte)(ba[i] ^ 0x50);
        }
    }
}
