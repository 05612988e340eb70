/*
 * Converts a WOFF font from one stream into an uncompressed sfnt font in another. Write reads the
 * WOFF header and table directory and sorts the entries by tag. It gives each table a
 * 4-byte-aligned output offset after the header and directory, and rejects entries whose data or
 * output would run past their limits. It then writes the sfnt header, one 16-byte directory record
 * per table and each table's data, decompressed where needed, all in the same sorted order.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class WoffWriter
{
    public void Write(Stream sourceStream, Stream destinationStream)
    {
        var reader = new ReaderAdapter(sourceStream);
        var outputStream = new BinaryWriter(destinationStream);
        var header = new WoffHeader();
        header.Read(reader);
        var entries = new WoffTableEntry[header.NumTables];
        for (var i = 0; i < entries.Length; i++)
        {
            var tableEntry = new WoffTableEntry();
            tableEntry.ReadEntry(reader);
            entries[i] = tableEntry;
        }

        // Sorting here fixes both the directory order and the data layout, because offsets are
        // assigned in this order.
        Array.Sort(entries, new TableTagComparer());
        // This is the 12-byte font header plus 16 bytes per directory record; with 10 tables, data
        // starts at 172.
        var offset = 12 + header.NumTables * 16;
        var sourceLength = reader.GetBaseStream().Length;
        foreach (var entry in entries)
        {
            offset = AlignPositionAt4Bytes(offset);
            // Rejects compressed data that lies past the end of the source, output that would
            // exceed TotalSfntSize, and offsets large enough that the next alignment could
            // overflow an int.
            if ((long)entry.Offset + entry.CompLength > sourceLength
                || (long)offset + entry.OrigLength > header.TotalSfntSize
                || (long)offset + entry.OrigLength > int.MaxValue - 3)
            {
                throw new InvalidDataException();
            }

            entry.DestOffset = (uint)offset;
            // Each table takes up its uncompressed length, so the next one starts right after it,
            // rounded up to a multiple of 4.
            offset += (int)entry.OrigLength;
        }

        // Write header
        outputStream.Write(BitUtil.ReverseUInt32(header.Flavor));
        var numTables = header.NumTables;
        outputStream.Write(BitUtil.ReverseUInt16(numTables));
        // For 10 tables the selector is 3 and the search range is 16 * 2^3 = 128, so the final
        // field is 160 - 128 = 32.
        var entrySelector = (ushort)GetEntrySelector(numTables);
        var searchRange = (ushort)(16 << entrySelector);
        outputStream.Write(BitUtil.ReverseUInt16(searchRange));
        outputStream.Write(BitUtil.ReverseUInt16(entrySelector));
        outputStream.Write(BitUtil.ReverseUInt16((ushort)(numTables * 16 - searchRange)));
        foreach (var entry in entries)
        {
            // Write table directory entry
            outputStream.Write(BitUtil.ReverseUInt32(entry.Tag));
            outputStream.Write(BitUtil.ReverseUInt32(entry.OrigChecksum));
            outputStream.Write(BitUtil.ReverseUInt32(entry.DestOffset));
            outputStream.Write(BitUtil.ReverseUInt32(entry.OrigLength));
        }

        foreach (var entry in entries)
        {
            // Offsets increase in write order, so any gap between the current position and the
            // next offset is filled with zero bytes.
            var paddingSize = (int)(entry.DestOffset - outputStream.BaseStream.Position);
            if (paddingSize > 0)
            {
                // Write padding
                outputStream.Write(new byte[paddingSize]);
            }

            // Write data
            outputStream.Write(ReadTableData(reader, entry));
        }

        // Only the destination is flushed; the BinaryWriter is not disposed, so the destination
        // stream is left open.
        destinationStream.Flush();
    }

    private static int AlignPositionAt4Bytes(int position)
    {
        // Addition binds tighter than &, so this is position + 3 with the low two bits cleared:
        // 173 becomes 176 and 172 stays 172.
        return position + 0x3 & ~0x3;
    }

    private static int GetEntrySelector(int count)
    {
        var exponent = 0;
        // Finds the largest exponent with 2^exponent <= count. For example, 10 gives 3 and 8
        // gives 3.
        while (Math.Pow(2, exponent + 1) <= count)
            ++exponent;
        return exponent;
    }

    private static byte[] ReadTableData(ReaderAdapter reader, WoffTableEntry entry)
    {
        reader.GetBaseStream().Seek(entry.Offset, SeekOrigin.Begin);
        var data = reader.ReadBytes((int)entry.CompLength);
        // An original length larger than the stored length marks the data as compressed; otherwise
        // the stored bytes are returned as read.
        if (entry.OrigLength > entry.CompLength)
        {
            using (var decompressor = new CompressionStream3(new MemoryStream(data), CompressionMode3.Decompress))
            {
                var buffer = new byte[(int)entry.OrigLength];
                // Reads repeat until the buffer is full or the stream ends.
                var total = 0;
                int read;
                while (total < buffer.Length && (read = decompressor.Read(buffer, total, buffer.Length - total)) > 0)
                    total += read;
                // If the stream ends early, the rest of the buffer stays zero.
                data = buffer;
            }
        }

        return data;
    }

    /// <summary>
    ///     Font file header
    /// </summary>
    private sealed class WoffHeader
    {
        internal uint Signature;

        internal uint Flavor;

        internal uint Length;

        internal ushort NumTables;

        internal uint TotalSfntSize;

        internal ushort MajorVersion;

        internal ushort MinorVersion;

        internal uint MetaOffset;

        internal uint MetaLength;

        internal uint MetaOrigLength;

        internal uint PrivOffset;

        internal uint PrivLength;

        internal void Read(ReaderAdapter reader)
        {
            Signature = reader.ReadBigEndianUInt32();
            if (Signature != 2001684038u)
            {
                throw new NotSupportedException(StringDecoder2.GetString(1579559335));
            }

            Flavor = reader.ReadBigEndianUInt32();
            Length = reader.ReadBigEndianUInt32();
            NumTables = reader.ReadBigEndianUInt16();
            // A reserved 16-bit field is read and discarded so the reads that follow stay in step
            // with the layout.
            reader.ReadBigEndianUInt16();
            TotalSfntSize = reader.ReadBigEndianUInt32();
            MajorVersion = reader.ReadBigEndianUInt16();
            MinorVersion = reader.ReadBigEndianUInt16();
            MetaOffset = reader.ReadBigEndianUInt32();
            MetaLength = reader.ReadBigEndianUInt32();
            MetaOrigLength = reader.ReadBigEndianUInt32();
            PrivOffset = reader.ReadBigEndianUInt32();
            PrivLength = reader.ReadBigEndianUInt32();
        }
    }

    /// <summary>
    ///     Table directory entry
    /// </summary>
    private sealed class WoffTableEntry
    {
        internal uint Tag;

        internal uint Offset;

        internal uint CompLength;

        internal uint OrigLength;

        internal uint OrigChecksum;

        internal uint DestOffset;

        /// <summary>
        ///     Loads entry data from the reader.
        /// </summary>
        internal void ReadEntry(ReaderAdapter reader)
        {
            // Five big-endian 32-bit fields make 20 bytes per source entry, against 16 bytes per
            // record written out.
            Tag = reader.ReadBigEndianUInt32();
            Offset = reader.ReadBigEndianUInt32();
            CompLength = reader.ReadBigEndianUInt32();
            OrigLength = reader.ReadBigEndianUInt32();
            OrigChecksum = reader.ReadBigEndianUInt32();
        }
    }

    private sealed class TableTagComparer : IComparer<WoffTableEntry>
    {
        public int Compare(WoffTableEntry x, WoffTableEntry y)
        {
            // Tags are compared as unsigned integers read big-endian, which orders them by their
            // four bytes from first to last.
            return x.Tag.CompareTo(y.Tag);
        }
    }
}
