/*
 * Reads and writes the sector-location table of a compound file. The first 109 four-byte entries
 * sit in the header at byte 76, and any further entries fill 512-byte overflow sectors, each
 * ending in a 4-byte link to the next. ReadSectorChain collects the header slots and then follows
 * that chain of links. WriteSectorChain lays out consecutive sector numbers in the same shape and
 * records the start and length of the overflow chain in the CompoundFileHeader.
 */
using System;
using System.IO;
using System.Text;

internal sealed class CompoundFileSectors
{
    private CompoundFileSectors()
    {
    }

    internal static WordBuffer ReadSectorChain(Stream stream, int sectorCount, uint firstDifatSector, int difatSectorCount)
    {
        MemoryStream output = new MemoryStream();
        byte[] buffer = new byte[512];
        stream.Position = 76L;
        // Only the used header slots are read: sectorCount 50 gives 200 bytes, while 300 is capped
        // at 109 slots, which is 436 bytes.
        int headerBytes = Math.Min(sectorCount, 109) * 4;
        stream.Read(buffer, 0, headerBytes);
        output.Write(buffer, 0, headerBytes);
        uint sector = firstDifatSector;
        for (int index = 0; index < difatSectorCount; index++)
        {
            stream.Position = SectorMath.SectorToOffset(sector, true);
            stream.Read(buffer, 0, 512);
            // Bytes 0 to 507 hold 127 entries, and all of them are copied whether used or not. The
            // last 4 bytes are the little-endian number of the next overflow sector.
            int nextOffset = 508;
            output.Write(buffer, 0, nextOffset);
            sector = buffer[nextOffset]
                | (uint)buffer[nextOffset + 1] << 8
                | (uint)buffer[nextOffset + 2] << 16
                | (uint)buffer[nextOffset + 3] << 24;
        }
        return new WordBuffer(output);
    }

    internal static void WriteSectorChain(Stream stream, uint firstSector, int sectorCount, CompoundFileHeader header)
    {
        uint sector = firstSector;
        BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode);
        long startPosition = stream.Position;
        stream.Position = 76L;
        // Entries run firstSector, firstSector+1 and so on, so the table only describes data
        // stored in consecutive sectors.
        int headerCount = Math.Min(sectorCount, 109);
        for (int index = 0; index < headerCount; index++)
        {
            writer.Write(sector);
            sector++;
        }
        SectorMath.PadToSector(writer);
        // Overflow sectors are written where the stream stood when the method was entered.
        stream.Position = startPosition;
        int remaining = sectorCount - headerCount;
        if (remaining > 0)
        {
            header.FirstDifatSector = SectorMath.OffsetToSector(stream.Position, true);
            header.DifatSectorCount = 0;
            while (remaining > 0)
            {
                // Each overflow sector takes up to 127 entries. For example, sectorCount 300
                // leaves 191, which are written as 127 and then 64, so DifatSectorCount ends at 2.
                int blockCount = Math.Min(remaining, 127);
                for (int index = 0; index < blockCount; index++)
                {
                    writer.Write(sector);
                    sector++;
                }
                SectorMath.PadToSector(writer);
                remaining -= blockCount;
                header.DifatSectorCount++;
                // Stepping back 4 bytes after padding targets the slot that ReadSectorChain reads
                // as the link. nextSector is the sector right after this one because the blocks
                // are written back to back.
                stream.Position -= 4L;
                if (remaining > 0)
                {
                    uint nextSector = SectorMath.OffsetToSector(stream.Position, true) + 1u;
                    writer.Write(nextSector);
                }
                else
                {
                    // The last overflow sector links to 0xFFFFFFFE, the same value stored as
                    // FirstDifatSector when nothing overflows.
                    writer.Write(0xFFFFFFFEu);
                }
            }
            return;
        }
        header.FirstDifatSector = 0xFFFFFFFEu;
        header.DifatSectorCount = 0;
    }
}
