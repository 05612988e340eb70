/*
 * Converts an input container into an output stream, choosing a path by the first 32-bit value
 * read. One signature hands the stream to ArchiveReader, which reads entries keyed by name and
 * writes them back with a callback that gives every entry a size of 8. Another signature is parsed
 * here: a fixed header and an entry table are read, and the entries are sorted by id and given
 * 4-byte-aligned output offsets. They are then written as a new header, 16-byte directory records
 * and each entry's data, decompressed when smaller than its full size. Any other signature, a
 * bounds failure or an exception returns false.
 */
using System.Collections.Generic;
using System;
using System.IO.Compression;
using System.IO;
internal static class Win32ResourceWriter
{
    private sealed class ResourceHeader
    {
        /// <summary>
        /// Filled by the caller, which has already consumed it from the stream; ReadFrom starts at
        /// the next field.
        /// </summary>
        internal uint Signature;

        internal uint Flavor;

        internal uint FileSize;

        internal ushort TableCount;

        internal uint Offset;

        internal ushort Alignment;

        internal ushort Padding;

        internal uint Attributes;

        internal uint Reserved;

        internal uint OriginalLength;

        internal uint Length;

        internal uint Limit;

        internal bool ReadFrom(BinaryStreamReader reader)
        {
            // Reads 40 bytes in this fixed order, discarding the ushort between TableCount and
            // Offset; with the signature the header is 44 bytes, and the entry table follows
            // directly.
            Flavor = reader.ReadUInt32();
            FileSize = reader.ReadUInt32();
            TableCount = reader.ReadUInt16();
            reader.ReadUInt16();
            Offset = reader.ReadUInt32();
            Alignment = reader.ReadUInt16();
            Padding = reader.ReadUInt16();
            Attributes = reader.ReadUInt32();
            Reserved = reader.ReadUInt32();
            OriginalLength = reader.ReadUInt32();
            Length = reader.ReadUInt32();
            Limit = reader.ReadUInt32();
            return true;
        }
    }

    [Serializable]
    private sealed class SizeProvider
    {
        public static readonly SizeProvider Instance;

        /// <summary>
        /// Created on first use from Instance.GetEntrySize and reused on later calls.
        /// </summary>
        public static ArchiveReader.OffsetCalculator SharedCallback;

        static SizeProvider()
        {
            Instance = new SizeProvider();
        }

        internal long GetEntrySize(NamedBlob blob)
        {
            // Ignores the blob, so every entry is sized 8.
            return 8L;
        }
    }

    private sealed class ResourceEntry
    {
        internal uint Id;

        internal uint Offset;

        internal uint CompressedSize;

        internal uint Size;

        internal uint Codepage;

        /// <summary>
        /// Not read from the input; TryWriteResources computes it as the entry's start in the
        /// output.
        /// </summary>
        internal uint DataOffset;

        internal void ReadFrom(BinaryStreamReader reader)
        {
            // Each input record is five uint values, 20 bytes, in this order.
            Id = reader.ReadUInt32();
            Offset = reader.ReadUInt32();
            CompressedSize = reader.ReadUInt32();
            Size = reader.ReadUInt32();
            Codepage = reader.ReadUInt32();
        }
    }

    private sealed class ResourceEntryComparer : IComparer<ResourceEntry>
    {
        public int Compare(ResourceEntry x, ResourceEntry y)
        {
            // Orders by Id ascending; Array.Sort is not stable, so entries with equal ids end up
            // in unspecified order.
            return x.Id.CompareTo(y.Id);
        }
    }

    private static int Align4(int value)
    {
        // Rounds up to a multiple of 4 by adding 3 and clearing the low two bits: 5 gives 8, and 8
        // stays 8.
        return value + 3 & -4;
    }

    private static int LargestExponentBelow(int value)
    {
        int exponent = 0;
        // Returns the largest e with 2^e <= value, or 0 when value is below 2. Example: 10 gives
        // 3, since 16 > 10.
        while (Math.Pow(2.0, exponent + 1) <= (double)value)
        {
            exponent++;
        }
        return exponent;
    }

    public static bool TryWriteResources(ResourceProvider3 provider, Stream input, Stream output)
    {
        try
        {
            BinaryStreamReader reader = new BinaryStreamReader(input);
            BinaryWriter binaryWriter = new BinaryWriter(output);
            uint signature = reader.ReadUInt32();
            if (signature != 2001684018u)
            {
                if (signature == 2001684038u)
                {
                    ResourceHeader header = new ResourceHeader();
                    header.Signature = signature;
                    if (!header.ReadFrom(reader))
                    {
                        return false;
                    }
                    ResourceEntry[] entries = new ResourceEntry[header.TableCount];
                    for (int i = 0; i < entries.Length; i++)
                    {
                        ResourceEntry entry = new ResourceEntry();
                        entry.ReadFrom(reader);
                        entries[i] = entry;
                    }
                    // Sorting first makes both the offset assignment and the directory follow
                    // ascending id order.
                    Array.Sort(entries, new ResourceEntryComparer());
                    long inputLength = reader.GetBaseStream().Length;
                    // Data starts after the 12-byte output header and one 16-byte directory record
                    // per entry: 3 entries start data at 12 + 48 = 60.
                    long position = 12 + header.TableCount * 16;
                    foreach (ResourceEntry entry in entries)
                    {
                        // An entry whose stored bytes would run past the input's end rejects the
                        // whole input before anything is written.
                        if ((long)entry.Offset + entry.CompressedSize > inputLength)
                        {
                            return false;
                        }
                        // Each entry starts on a 4-byte boundary and reserves its full Size.
                        // Example: position 60 and Size 10 place the entry at 60, and the next one
                        // at 72 after rounding 70 up.
                        position = position + 3 & -4L;
                        entry.DataOffset = (uint)position;
                        position += entry.Size;
                        // Offsets must fit the uint DataOffset and the int gap below, so anything
                        // past int.MaxValue fails.
                        if (position > int.MaxValue)
                        {
                            return false;
                        }
                    }
                    // Every header and directory value passes through BitUtils.ReverseBytesUInt or
                    // ReverseBytesUShort before BinaryWriter writes it.
                    binaryWriter.Write(BitUtils.ReverseBytesUInt(header.Flavor));
                    ushort tableCount = header.TableCount;
                    binaryWriter.Write(BitUtils.ReverseBytesUShort(tableCount));
                    // Search fields are derived from the table count: 10 entries give selector 3,
                    // value 16 << 3 = 128 and value2 = 10 * 16 - 128 = 32.
                    ushort selector = (ushort)LargestExponentBelow(tableCount);
                    ushort value = (ushort)(16 << selector);
                    binaryWriter.Write(BitUtils.ReverseBytesUShort(value));
                    binaryWriter.Write(BitUtils.ReverseBytesUShort(selector));
                    ushort value2 = (ushort)(tableCount * 16 - value);
                    binaryWriter.Write(BitUtils.ReverseBytesUShort(value2));
                    foreach (ResourceEntry entry in entries)
                    {
                        // Each directory record is 16 bytes: id, codepage, output offset and full
                        // size.
                        binaryWriter.Write(BitUtils.ReverseBytesUInt(entry.Id));
                        binaryWriter.Write(BitUtils.ReverseBytesUInt(entry.Codepage));
                        binaryWriter.Write(BitUtils.ReverseBytesUInt(entry.DataOffset));
                        binaryWriter.Write(BitUtils.ReverseBytesUInt(entry.Size));
                    }
                    foreach (ResourceEntry entry in entries)
                    {
                        // Zero padding fills up to the aligned offset, measured from the output
                        // stream's current position; a gap of 0 or less writes nothing.
                        int gap = (int)((long)entry.DataOffset - binaryWriter.BaseStream.Position);
                        if (gap > 0)
                        {
                            binaryWriter.Write(new byte[gap]);
                        }
                        byte[] value3 = ReadEntryData(provider, reader, entry);
                        binaryWriter.Write(value3);
                    }
                    output.Flush();
                    return true;
                }
                return false;
            }
            // Entries come back in a SortedDictionary, so they are written in name order.
            ArchiveReader archiveReader = new ArchiveReader(input, provider);
            SortedDictionary<string, NamedBlob> entriesByName = archiveReader.ReadEntries();
            archiveReader.WriteEntries(entriesByName, SizeProvider.SharedCallback ?? (SizeProvider.SharedCallback = SizeProvider.Instance.GetEntrySize), archiveReader.Header.gihv, output);
            return true;
        }
        catch (Exception)
        {
            // An exception from reading, decompressing or writing becomes false; the output may
            // already hold partial data.
            return false;
        }
    }

    private static byte[] ReadEntryData(ResourceProvider3 provider, BinaryStreamReader reader, ResourceEntry entry)
    {
        // Seeks to an absolute input offset, so entries can be read in sorted order wherever the
        // stream was left.
        reader.GetBaseStream().Seek(entry.Offset, SeekOrigin.Begin);
        byte[] array = reader.ReadBytes((int)entry.CompressedSize);
        // Data is decompressed only when Size exceeds CompressedSize; otherwise the stored bytes
        // are returned as read.
        if (entry.Size > entry.CompressedSize)
        {
            StreamBase3 stream = provider.__nf785690e6eab5b8ea9c329eb(new MemoryStream(array), CompressionMode.Decompress);
            byte[] buffer = new byte[(int)entry.Size];
            int total = 0;
            int read;
            // Reads until the buffer is full or the stream returns 0; a short stream leaves the
            // rest of the buffer zero.
            while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
            {
                total += read;
            }
            array = buffer;
        }
        return array;
    }
}
