/*
 * Fills a 54-byte big-endian writer: SetLimit puts a 16-bit value at byte 50, Apply writes the
 * table range returned by Skip(0, 54) of a section header into it, and GetEncoder exposes that
 * writer.
 */
using System;

internal sealed class EncoderConfig
{
    private ByteStreamWriter2 writer;

    private static int headerSize = 54;

    public EncoderConfig()
    {
        writer = ByteStreamWriter2.Create(headerSize);
    }

    public void Apply(SectionHeader header)
    {
        if (header == null)
        {
            // A null header stops before anything is written.
            throw new InvalidOperationException(StringDecoder2.GetString(1580485067));
        }

        var table = (BigEndianTable)header.GetTable().Skip(0, headerSize);
        table.Write(writer);
    }

    public EncoderConfig SetLimit(int offset)
    {
        // Bytes 50 and 51 lie inside the 54-byte buffer; returning this lets calls chain.
        writer.WriteUInt16BigEndian(50, offset);

        return this;
    }

    public BigEndianTable GetEncoder()
    {
        return writer;
    }
}
