/*
 * Builds a tagged index table. Each EncodeRecord call packs one record, made of a UTF-8 label,
 * control bytes and compressed values, into the current block, and the block is flushed to
 * blockStreams before it would pass 65535 bytes. AddString packs length-prefixed strings into
 * separate string blocks. Each flushed block leaves a summary, its last label and its record
 * count, in dataBuffer. BuildTable runs once after all records: it flushes what is pending and
 * writes the main table into the returned stream, and ownership of that stream and both block
 * lists then passes to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells;

internal sealed class RecordTableBuilder : IDisposable
{
    MemoryStream baseStream;
    internal List<MemoryStream> blockStreams;
    internal List<MemoryStream> stringBlocks;

    /// <summary>
    /// FirstByte is matched against CodeWordBlock.buls, SecondByte is the value count per unit, and
    /// ThirdByte is the mask ORed into the control byte. A nonzero FourthByte marks an entry that
    /// stores the gathered control byte and carries no values.
    /// </summary>
    ByteQuad[] entries;

    /// <summary>
    /// Number of control bytes reserved at the start of every record: one for each entry with a
    /// nonzero FourthByte.
    /// </summary>
    uint flaggedEntryCount;

    uint infoArchivesCount;

    List<ushort> objectOffsets;

    MemoryStream dataBuffer;
    BigEndianWriter dataBufferWriter;

    /// <summary>
    /// Holds the UTF-8 label of the most recently encoded record; that label becomes the summary
    /// label of the block the record lands in.
    /// </summary>
    MemoryStream archiveBuffer;
    StreamWriter archiveStreamWriter;

    List<ushort> imageArchiveOffsets;

    /// <summary>
    /// Holds the pending records of the current block. imageArchiveBuffer is scratch space shared
    /// with AddString, and both methods leave it empty.
    /// </summary>
    MemoryStream imageBuffer;
    MemoryStream imageArchiveBuffer;
    StreamWriter imageStreamWriter;

    /// <summary>
    /// The open string block; it is null until AddString needs one and again after CompleteArchive
    /// moves it to stringBlocks.
    /// </summary>
    MemoryStream stringBuffer;

    static readonly Encoding encoding = new UTF8Encoding(false);

    bool disposed;

    public RecordTableBuilder(ByteQuad[] entries)
    {
        this.baseStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        this.blockStreams = new List<MemoryStream>();
        stringBlocks = new List<MemoryStream>();

        this.entries = entries;

        foreach (var info in this.entries)
        {
            if (info.FourthByte != 0)
            {
                flaggedEntryCount++;
            }
        }

        objectOffsets = new List<ushort>();

        this.dataBuffer = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        this.dataBufferWriter = new BigEndianWriter(this.dataBuffer);

        this.archiveBuffer = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        this.archiveStreamWriter = new StreamWriter(this.archiveBuffer, encoding);
        imageArchiveOffsets = new List<ushort>();

        this.imageBuffer = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        this.imageArchiveBuffer = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        this.imageStreamWriter = new StreamWriter(this.imageArchiveBuffer, encoding);
    }

    public void EncodeRecord(string type, CodeWordBlock[] infos)
    {
        // type
        int typeLength = encoding.GetByteCount(type ?? string.Empty);
        // The label length is stored in a single byte, so the label's UTF-8 form may not exceed
        // 255 bytes.
        if (typeLength > 255) throw new ArgumentException(null, StringTable.xjd(-301269777));
        uint length = 0;
        byte header = 0;

        // write the values
        this.imageArchiveBuffer.Position = flaggedEntryCount;
        int maxOffset;

        // Values are appended after the reserved control-byte prefix. At each entry with a nonzero
        // FourthByte, the control byte gathered since the previous such entry goes into the next
        // prefix slot and the stream returns to its end, so a closing entry has to follow the tags
        // it covers.
        foreach (ByteQuad info in entries)
        {
            if (info.FourthByte != 0)
            {
                this.imageArchiveBuffer.Position = length;
                this.imageArchiveBuffer.WriteByte(header);
                this.imageArchiveBuffer.Position = this.imageArchiveBuffer.Length;
                length++;
                header = 0;
            }
            else
                foreach (CodeWordBlock data in infos)
                {
                    // Only the first block whose buls matches is used; a tag with no matching
                    // block adds no bits and no values.
                    if (data.buls == info.FirstByte)
                    {
                        // A mask with several bits set encodes a count. Take mask 0x0C with
                        // SecondByte 1 and two values: bits = 2, maxOffset = 3 - 1 = 2, multiple =
                        // 2, and 2 << 2 = 0x08 is ORed in. A count of zero, a count above
                        // maxOffset or an inexact multiple throws.
                        if (IsNotPowerOfTwo(info.ThirdByte))
                        {
                            int bits = CountTrailingZeros(info.ThirdByte);
                            maxOffset = (info.ThirdByte >> bits) - 1;
                            int multiple = data.bult.Length / info.SecondByte;
                            int remainder = data.bult.Length % info.SecondByte;
                            if (multiple == 0 || multiple > maxOffset || remainder != 0)
                                throw new InvalidOperationException();

                            header |= (byte)(multiple << bits);
                            foreach (uint uid in data.bult)
                                WriteCompressedLong(this.imageArchiveBuffer, uid);
                        }
                        else
                        {
                            // A single-bit mask requires exactly SecondByte values and just sets
                            // that bit.
                            if (data.bult.Length != info.SecondByte)
                                throw new InvalidOperationException();

                            header |= info.ThirdByte;
                            foreach (uint uid in data.bult)
                                WriteCompressedLong(this.imageArchiveBuffer, uid);
                        }
                        break;
                    }
                }
        }
        // This check runs before archiveBuffer is overwritten, so a flush labels the closed block
        // with the previous record's label. The extra 1 counts the label's length byte.
        this.RemainingCapacityCheck((uint)(1 + typeLength + this.imageArchiveBuffer.Length));

        this.archiveBuffer.SetLength(0);
        this.archiveStreamWriter.Write(type);
        this.archiveStreamWriter.Flush();

        this.imageArchiveOffsets.Add((ushort)this.imageBuffer.Position);
        this.imageBuffer.WriteByte((byte)this.archiveBuffer.Length);
        this.archiveBuffer.Position = 0;
        BinaryHelper2.CopyStreamFromStart(this.archiveBuffer, this.imageBuffer);
        this.imageArchiveBuffer.Position = 0;
        BinaryHelper2.CopyStreamFromStart(this.imageArchiveBuffer, this.imageBuffer);
        this.imageArchiveBuffer.SetLength(0);
    }

    /// <summary>
    /// Returns the block index in the high 16 bits and the offset in the low 16 bits: offset 0x120
    /// in the second block (index 1) gives 0x10120.
    /// </summary>
    public uint AddString(string data)
    {
        // A block closes only after it has passed 65535 bytes, so the offset taken while it is
        // still open always fits in 16 bits.
        if (this.stringBuffer != null && this.stringBuffer.Length > 65535u) CompleteArchive();

        if (this.stringBuffer == null) this.stringBuffer = CellsHelper.CustomImplementationFactory.CreateMemoryStream();

        // grab our current position -- this will be our offset
        ushort offset = (ushort)this.stringBuffer.Position;

        // The string is encoded through the scratch buffer to get its byte length, and that length
        // is written as a compressed prefix before the bytes.
        this.imageStreamWriter.Write(data);
        this.imageStreamWriter.Flush();

        WriteCompressedUint(this.stringBuffer, (uint)this.imageArchiveBuffer.Length);

        this.imageArchiveBuffer.Position = 0;

        BinaryHelper2.CopyStreamFromStart(imageArchiveBuffer, stringBuffer);
        this.imageArchiveBuffer.SetLength(0);

        // return our two pieces of data as a common uint
        return (uint)((this.stringBlocks.Count << 16) | offset);
    }

    public MemoryStream BuildTable()
    {
        // Both flushes run first so that the last partial record block and string block are
        // counted in the header.
        WriteImageArchives();

        CompleteArchive();

        TableHeader header;
        BigEndianWriter writer;

        uint offsets = (uint)this.objectOffsets.Count;
        int structOffset = 192;
        // The tag section is a 4-byte marker, a 4-byte size and a 4-byte count, followed by 4
        // bytes per entry.
        uint fileTableSize = (uint)(12 + this.entries.Length * 4);
        uint dataOffset = (uint)structOffset + fileTableSize;
        uint archiveIndSize = (uint)this.dataBuffer.Length;
        // (~n + 1) mod 2^32 equals -n, so taking it mod 4 gives the padding up to the next
        // multiple of 4; a 10-byte summary area gets 2 padding bytes.
        long archiveAlign = (long)(~archiveIndSize + 1 & 0xFFFFFFFF) % 4;

        uint objectIndexTableStart = dataOffset + archiveIndSize + (uint)archiveAlign;
        // The offset list is a 4-byte marker plus 2 bytes per block; 3 blocks make 10 bytes, which
        // are padded by 2.
        uint requiredBytes = 4 + offsets * 2;
        long remainingBytes = (long)(~requiredBytes + 1 & 0xFFFFFFFF) % 4; // remaining padding

        writer = new BigEndianWriter(this.baseStream);
        header = new TableHeader();
        header.ovm = 0x494E4458u; // "INDX"
        header.ovn = (uint)structOffset;

        header.ovo = 0;
        header.ovp = 0;
        header.ovr = objectIndexTableStart;
        header.ovs = offsets;
        header.ovt = 0xFDE9; // encoding -- i.e. UTF-8

        header.ovu = 0xFFFFFFFFu;
        header.ovv = infoArchivesCount;
        header.ovy = 0;

        header.ovz = (uint)this.stringBlocks.Count;
        header.owa = (uint)structOffset;

        Write(writer, header);

        writer.borw();

        writer.borw(0x54414258u); // "TAGX"
        writer.borw(fileTableSize);
        writer.borw(flaggedEntryCount);

        foreach (ByteQuad info in entries)
        {
            writer.borw(info.FirstByte);
            writer.borw(info.SecondByte);
            writer.borw(info.ThirdByte);
            writer.borw(info.FourthByte);
        }

        writer.borw();

        this.dataBuffer.Position = 0;
        BinaryHelper2.CopyStreamFromStart(this.dataBuffer, this.baseStream);
        this.dataBuffer.SetLength(0);

        for (int i = 0; i < archiveAlign; i++)
        {
            this.baseStream.WriteByte(0);
        }

        Write(writer);

        foreach (ushort offset in this.objectOffsets)
        {
            // Summary offsets were relative to dataBuffer; adding dataOffset turns them into
            // positions in the returned stream, truncated to 16 bits.
            writer.borw((ushort)(dataOffset + offset));
        }
        this.objectOffsets.Clear();

        for (int i = 0; i < remainingBytes; i++)
        {
            this.baseStream.WriteByte(0);
        }

        // seek back to the beginning
        this.baseStream.Position = 0;
        // Marks the output streams as handed over, so Dispose leaves baseStream, blockStreams and
        // stringBlocks open.
        disposed = true;
        return this.baseStream;
    }

    #region Write 
    static void Write(BigEndianWriter writer, TableHeader header)
    {
        writer.borw(header.ovm);
        writer.borw(header.ovn);
        writer.borw(header.ovo);
        writer.borw(header.ovp);
        writer.borw(header.ovq);
        writer.borw(header.ovr);
        writer.borw(header.ovs);
        writer.borw(header.ovt);
        writer.borw(header.ovu);
        writer.borw(header.ovv);
        writer.borw(header.ovw);
        writer.borw(header.ovx);
        writer.borw(header.ovy);
        writer.borw(header.ovz);
        byte[] n = new byte[124];
        writer.borw(n, 0, n.Length);
        writer.borw(header.owa);
        writer.borw(header.owb);
        writer.borw(header.owc);
    }

    static void Write(BigEndianWriter writer)
    {
        writer.borw(0x49445854u); // "IDXT"
    }
    #endregion


    /// <summary>
    /// Writes i as 7-bit groups, most significant first, and sets bit 7 only on the last byte. The
    /// first loop skips leading zero groups, so 300 becomes 0x02 0xAC, and any value below 128 is
    /// the single byte i | 0x80.
    /// </summary>
    static void WriteCompressedUint(MemoryStream writer, uint i)
    {
        int bitShifts = 28;

        while (bitShifts > 0)
        {
            if ((i >> bitShifts) != 0) break;
            else
                bitShifts -= 7;
        }

        while (bitShifts > 0)
        {
            writer.WriteByte((byte)((i >> bitShifts) & 0x7F));
            bitShifts -= 7;
        }

        writer.WriteByte((byte)(i | 0x80));
    }

    /// <summary>
    /// Uses the same encoding starting from bit 63; a value of 4294967295 first meets a nonzero
    /// group at shift 28 and takes five bytes.
    /// </summary>
    private static void WriteCompressedLong(MemoryStream writer, long i)
    {
        int bitShifts = 63;

        while (bitShifts > 0)
        {
            if ((i >> bitShifts) != 0) break;
            else
                bitShifts -= 7;
        }

        while (bitShifts > 0)
        {
            writer.WriteByte((byte)((i >> bitShifts) & 0x7F));
            bitShifts -= 7;
        }

        writer.WriteByte((byte)(i | 0x80));
    }

    /// <summary>
    /// Flushes the pending records into a block when the required bytes would exceed the block size.
    /// </summary>
    /// <param name="requiredBytes">hypothetically required number of bytes</param>
    void RemainingCapacityCheck(uint requiredBytes)
    {
        // The 192 bytes leave room for the block header, so every record offset plus 192 stays
        // within the 16-bit entries written by WriteImageArchives.
        if ((192 + this.imageBuffer.Length + requiredBytes) > 65535)
        {
            WriteImageArchives();
        }
    }

    void WriteImageArchives()
    {
        TableHeader header;
        MemoryStream archiveBufferTemp;
        var count = (uint)this.imageArchiveOffsets.Count;
        if (count == 0) return;

        this.infoArchivesCount += count;
        // The summary is the length-prefixed label of the block's last record, followed by the
        // block's record count.
        this.objectOffsets.Add((ushort)this.dataBuffer.Position);
        this.dataBuffer.WriteByte((byte)this.archiveBuffer.Length);
        this.archiveBuffer.Position = 0;
        BinaryHelper2.CopyStreamFromStart(this.archiveBuffer, this.dataBuffer);
        this.archiveBuffer.SetLength(0);

        this.dataBufferWriter.borw((ushort)count);
        this.dataBufferWriter.borw();
        archiveBufferTemp = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        BigEndianWriter writer;

        uint relative = 192;
        uint archiveSize = (uint)this.imageBuffer.Length;
        long archiveAlign = (long)(~archiveSize + 1 & 0xFFFFFFFF) % 4;

        uint objectIndexTableStart = relative + archiveSize + (uint)archiveAlign;
        uint requiredBytes = 4 + count * 2;
        long remainingBytes = (long)(~requiredBytes + 1 & 0xFFFFFFFF) % 4; // remaining padding

        writer = new BigEndianWriter(archiveBufferTemp);

        header = new TableHeader();
        header.ovm = 0x494E4458u; // "INDX"
        header.ovn = 192;
        header.ovo = 0;
        header.ovp = 1;

        header.ovr = objectIndexTableStart;
        header.ovs = count;

        header.ovt = 0xFFFFFFFFu;
        Write(writer, header);
        writer.borw();

        this.imageBuffer.Position = 0;
        BinaryHelper2.CopyStreamFromStart(this.imageBuffer, archiveBufferTemp);
        this.imageBuffer.SetLength(0);

        for (int i = 0; i < archiveAlign; i++)
        {
            archiveBufferTemp.WriteByte(0);
        }

        Write(writer);

        // Adding the 192-byte header size turns record offsets into positions within the block.
        foreach (ushort offset in this.imageArchiveOffsets)
        {
            writer.borw((ushort)(relative + offset));
        }
        this.imageArchiveOffsets.Clear();

        // pad
        for (int i = 0; i < remainingBytes; i++)
        {
            archiveBufferTemp.WriteByte(0);
        }

        archiveBufferTemp.Position = 0;
        // The block is rewound and kept for the caller, and imageBuffer and imageArchiveOffsets
        // are now empty for the next block.
        this.blockStreams.Add(archiveBufferTemp);
    }

    /// <summary>
    /// Closes the open string block, so the next AddString starts a new one and reports the next
    /// block index.
    /// </summary>
    void CompleteArchive()
    {
        if (this.stringBuffer == null) return;

        BinaryHelper2.AlignStream(this.stringBuffer);
        this.stringBuffer.Position = 0;
        this.stringBlocks.Add(stringBuffer);
        this.stringBuffer = null;
    }

    /// <summary>
    /// Returns true when more than one bit is set; 0 counts as a single-bit mask because 0 &amp;
    /// 0xFFFFFFFF is 0.
    /// </summary>
    internal static bool IsNotPowerOfTwo(uint n) => (n & (n - 1)) != 0;

    /// <summary>
    /// Counts the zero bits below the lowest set bit, for example 2 for 0x0C; 0 returns 0 because
    /// the loop stops when b is 0.
    /// </summary>
    internal static int CountTrailingZeros(byte b)
    {
        int count = 0;
        while ((b & 1) == 0 && b != 0)
        {
            b >>= 1;
            count++;
        }
        return count;
    }



    #region IDisposable Members

    /// <summary>
    /// The output streams are released only if BuildTable never ran, but the scratch streams are
    /// always released. imageArchiveBuffer is closed through imageStreamWriter, since a
    /// StreamWriter disposes its stream by default.
    /// </summary>
    public void Dispose()
    {
        if (!disposed)
        {
            baseStream.Dispose();

            foreach (var item in this.blockStreams)
            {
                item.Dispose();
            }

            foreach (var item in this.stringBlocks)
            {
                item.Dispose();
            }
        }

        dataBuffer.Dispose();
        archiveBuffer.Dispose();
        this.archiveStreamWriter.Dispose();
        imageBuffer.Dispose();
        imageStreamWriter.Dispose();

        if (this.stringBuffer != null)
        {
            this.stringBuffer.Dispose();
        }
    }
    #endregion
}
