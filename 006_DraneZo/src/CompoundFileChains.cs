using System;
using System.IO;
using System.Text;

internal static class CompoundFileChains
{
    /// <summary>
    /// Reads the DiFAT sector list of a compound file.
    /// </summary>
    /// <param name="stream">Stream to read from.</param>
    /// <param name="fatNum">Number of occupied FAT sectors.</param>
    /// <param name="fatStart">First DiFAT sector.</param>
    /// <param name="difatNum">Number of DiFAT sectors.</param>
    /// <returns>List of FAT sector indexes.</returns>
    internal static ValueList ReadSectorChain(Stream stream, int fatNum, uint fatStart, int difatNum)
    {
        uint nSect;
        byte[] sect;
        int i,
            read;

        //Allocate memory
        Stream oxml = new MemoryStream();
        sect = new byte[512];

        //Read first items of FAT
        stream.Position = 76;
        // The header holds at most 109 FAT entries of 4 bytes starting at offset 76.
        int len = Math.Min(fatNum, 109) * 4;
        stream.Read(sect, 0, len);
        oxml.Write(sect, 0, len);

        //Start reading from DiFAT if exists
        nSect = fatStart;

        //A DiFAT chain cannot hold more sectors than the stream contains
        long streamLength = stream.Length;
        // Count is checked against the number of 512-byte sectors in the stream before looping.
        if (difatNum < 0 || difatNum > streamLength / 512)
        {
            throw new InvalidDataException("Invalid DiFAT sector count.");
        }

        //Read all sectors of DiFAT
        for (i = 0; i < difatNum; i++)
        {
            long offset = BlockOffsetConverter.ToByteOffset(nSect, true);
            if (offset < 0 || offset + 512 > streamLength)
            {
                throw new InvalidDataException("Invalid DiFAT sector index.");
            }
            stream.Position = offset;
            stream.Read(sect, 0, 512);
            // The last 4 bytes of each DiFAT sector are the little-endian index of the next
            // sector, not a FAT entry.
            read = 508;
            oxml.Write(sect, 0, read);
            nSect = (uint)(sect[read] | sect[read + 1] << 8 | sect[read + 2] << 16 | sect[read + 3] << 24);
        }
        return new ValueList(oxml);
    }

    /// <summary>
    ///  Write new version of FAT or DiFAT
    /// </summary>
    /// <param name="stream">Stream to write to.</param>
    /// <param name="sectPrev">First FAT sector index to use.</param>
    /// <param name="fatNum">Number of FAT sectors.</param>
    /// <param name="didat">Header that receives the DiFAT position.</param>
    internal static void WriteSectorChain(Stream stream, uint sectPrev, int fatNum, CompoundFileHeader didat)
    {
        uint i = sectPrev;
        BinaryWriter bw = new BinaryWriter(stream, Encoding.Unicode);
        int sect,
            rem,
            num,
            j;

        long old = stream.Position;
        stream.Position = 76;

        // Up to 109 FAT sector indexes go in the header; the rest spill into DiFAT sectors of 127
        // entries each.
        num = Math.Min(fatNum, 109);

        for (j = 0; j < num; j++)
        {
            bw.Write(i);
            i++;
        }
        // The writer is padded to a block boundary right after the header entries.
        BlockOffsetConverter.PadToBlock(bw);

        stream.Position = old;

        rem = fatNum - num;
        if (rem > 0)
        {
            didat.DifatStart = BlockOffsetConverter.ToBlockIndex(stream.Position, true);
            didat.DifatCount = 0;
            while (rem > 0)
            {
                sect = Math.Min(rem, 127);
                for (j = 0; j < sect; j++)
                {
                    bw.Write(i);
                    i++;
                }
                BlockOffsetConverter.PadToBlock(bw);
                rem -= sect;
                didat.DifatCount++;

                // Steps back over the last 4 bytes of the sector to write the chain link.
                stream.Position -= 4;
                if (rem > 0)
                {
                    // The next DiFAT sector is assumed to follow immediately, so the link is the
                    // current block plus one.
                    uint temp = BlockOffsetConverter.ToBlockIndex(stream.Position, true) + 1;
                    bw.Write(temp);
                }
                else
                {
                    bw.Write(0xFFFFFFFE);
                }
            }
        }
        else
        {
            // With no overflow the header records no DiFAT chain.
            didat.DifatStart = 0xFFFFFFFE;
            didat.DifatCount = 0;
        }
    }
}
