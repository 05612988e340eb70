/*
 * Keeps a compound file's allocation table as a list of 32-bit entries, tied to the header it was
 * built with. ReadSectors loads the table from the sectors the header points to; WriteSectors
 * appends it at the stream's current position with marker entries for its own sectors, then stores
 * the new sector count in the header and writes the sector chain.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Text;

using Aspose.Diagram;

internal sealed class SectorTableWriter : WordBuffer
{
    private readonly Stream sourceStream;
    private readonly CompoundFileHeader fileHeader;

    internal SectorTableWriter(Stream stream, CompoundFileHeader header)
    {
        sourceStream = stream;
        fileHeader = header;
    }

    internal void ReadSectors()
    {
        // The total buffer is 512B
        WordBuffer sectorIDs = CompoundFileSectors.ReadSectorChain(sourceStream, fileHeader.FatSectorCount, fileHeader.FirstDifatSector, fileHeader.DifatSectorCount);
        byte[] arrSector = new byte[512];
        BinaryReader brSector = new BinaryReader(new MemoryStream(arrSector), System.Text.Encoding.Unicode);
        // Each 512-byte sector yields 128 little-endian entries, so N table sectors append N × 128
        // entries.
        for (uint uiSATLoop = 0; uiSATLoop < fileHeader.FatSectorCount; ++uiSATLoop)
        {
            sourceStream.Position = SectorMath.SectorToOffset(sectorIDs[uiSATLoop], true);
            sourceStream.Read(arrSector, 0, 512);
            // The same buffer and reader serve every sector, so the reader is rewound after each
            // refill.
            brSector.BaseStream.Position = 0;

            for (int iSectorLoop = 0; iSectorLoop < 128; ++iSectorLoop)
            {
                AddWord(brSector.ReadUInt32());
            }
        }
    }

    /// <summary>
    /// Calls vanish from builds without DEBUG defined.
    /// </summary>
    [Conditional("DEBUG")]
    internal void DumpSectors()
    {
        StreamWriter sw = new StreamWriter(StringTable.GetString2(-231307797));
        try
        {
            for (uint i = 0; i < Count(); i++)
            {
                sw.WriteLine(string.Format(StringTable.GetString2(-231307782), i, this[i], this[i]));
            }
        }
        finally
        {
            ((IDisposable)sw).Dispose();
        }
    }

    internal void WriteSectors()
    {
        MemoryStream memory = ToStream();
        BinaryWriter bw = new BinaryWriter(sourceStream, System.Text.Encoding.Unicode);
        uint activeStreamStart = SectorMath.OffsetToSector(sourceStream.Position, true);
        int sectorsUsed = Count();
        int entriesPerSec;

        int remaining;
        // The table must also map its own sectors, so the count is recomputed with them added; 200
        // entries need 2 sectors, and 202 still fit in 2.
        entriesPerSec = DataConversionHelper.CeilingDivide(sectorsUsed, 128);
        entriesPerSec = DataConversionHelper.CeilingDivide(sectorsUsed + entriesPerSec, 128);

        sourceStream.Write(memory.GetBuffer(), 0, (int)memory.Length);
        for (int k = 0; k < entriesPerSec; k++)
        {
            bw.Write(0xFFFFFFFDu);
        }

        remaining = DataConversionHelper.CeilingDivide(sectorsUsed + entriesPerSec, 128);
        // Past 109 table sectors, extra sectors are counted at 127 each and add one entry of each
        // marker; a count of 240 gives ceil(131 / 127) = 2.
        if (remaining > 109)
        {
            int difference = DataConversionHelper.CeilingDivide(remaining - 109, 127);

            for (int k = 0; k < difference; k++)
            {
                bw.Write(0xFFFFFFFDu);
            }
            for (int k = 0; k < difference; k++)
            {
                bw.Write(0xFFFFFFFCu);
            }
            remaining = DataConversionHelper.CeilingDivide(sectorsUsed + entriesPerSec + difference, 128);
        }
        // The header count is set before WriteSectorChain receives the header.
        fileHeader.FatSectorCount = remaining;

        SectorMath.PadToSector(bw);
        CompoundFileSectors.WriteSectorChain(sourceStream, activeStreamStart, remaining, fileHeader);
    }
}
