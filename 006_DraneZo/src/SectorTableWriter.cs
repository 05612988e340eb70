/*
 * Reads and writes a compound file's sector allocation table as a list of 32-bit entries.
 * ReadTable follows the chain of table sectors named in the header and decodes each 512-byte
 * sector into 128 entries. WriteTable appends the entries at the stream's current block, adds
 * marker entries sized by how many 128-entry sectors are needed, and records the count and chain
 * in the header.
 */
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>Section implementation</summary>
internal sealed class SectorTableWriter : ValueList
{
    private readonly Stream stream;
    private readonly CompoundFileHeader header;

    internal SectorTableWriter(Stream stream, CompoundFileHeader settings)
    {
        this.stream = stream;
        header = settings;
    }

    internal void ReadTable()
    {
        byte[] numArray1 = new byte[512];
        BinaryReader binaryReader = new BinaryReader(new MemoryStream(numArray1), Encoding.Unicode);
        ValueList minFatTable = CompoundFileChains.ReadSectorChain(stream, header.FatSectorCount, header.grue, header.gruf);
        for (uint index1 = 0; (long) index1 < (long) header.FatSectorCount; ++index1)
        {
            Stream stream = this.stream;
            uint num = BlockOffsetConverter.ToByteOffset(minFatTable[index1], true);
            stream.Position = (long) num;
            this.stream.Read(numArray1, 0, 512);
            // The buffer is reused for every sector, so the reader is rewound to its start before
            // decoding the next 128 entries.
            binaryReader.BaseStream.Position = 0L;
            for (int index2 = 0; index2 < 128; ++index2)
                Add(binaryReader.ReadUInt32());
        }
    }

    [Conditional("DEBUG")]
    internal void DumpTable()
    {
        using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(StringDecoder2.GetString(1579633926)))
        {
            for (uint index = 0; (long) index < Count(); ++index)
                streamWriter.WriteLine(string.Format(StringDecoder2.GetString(1579633943), (object) index, (object) this[index], (object) this[index]));
        }
    }

    internal void WriteTable()
    {
        Stream stream = this.stream;
        MemoryStream memoryStream = ToStream();
        BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode);
        uint position = BlockOffsetConverter.ToBlockIndex(this.stream.Position, true);
        int num = Count();
        int paddingCount1 = UtilityHelpers.DivideRoundUp(num, 128);
        // The markers written next add to the entry count, so the sector count is recomputed with
        // them included. For 128 entries the first count is 1 and this one is ceil(129/128) = 2.
        // Two markers follow, and FatSectorCount becomes ceil(130/128) = 2.
        int paddingCount2 = UtilityHelpers.DivideRoundUp(num + paddingCount1, 128);
        this.stream.Write(memoryStream.GetBuffer(), 0, (int) memoryStream.Length);
        for (int index = 0; index < paddingCount2; ++index)
            writer.Write(4294967293U);
        int paddingCount3 = UtilityHelpers.DivideRoundUp(num + paddingCount2, 128);
        // Above 109 sectors, one further marker is added for every 127 sectors beyond 109, and the
        // count is recomputed with those markers included.
        if (paddingCount3 > 109)
        {
            int num1 = UtilityHelpers.DivideRoundUp(paddingCount3 - 109, 127);
            for (int index = 0; index < num1; ++index)
                writer.Write(4294967292U);
            paddingCount3 = UtilityHelpers.DivideRoundUp(num + paddingCount2 + num1, 128);
        }
        header.FatSectorCount = paddingCount3;
        BlockOffsetConverter.PadToBlock(writer);
        CompoundFileChains.WriteSectorChain(this.stream, position, paddingCount3, header);
    }
}
