/*
 * Builds one binary stream from three pieces. The first is a fixed header taken from the
 * FileHeader and DataHeader fields. Next come the records gathered through AddIntValue and
 * AddStringValue, always starting at offset 280. Last comes the UTF-8 text given to SetBufferText,
 * followed by zero bytes that bring the total length to a multiple of 4. The setters only store
 * values, so every setter and Add call must come before ToStream. ToStream overwrites TableStart,
 * TableSize and ExtendedFlags on each call, and ExtendedFlags is random, so two calls give
 * different bytes. Dispose releases both the buffer and the record builder.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Cells;

internal sealed class CompoundFileWriter : IDisposable
{
    internal FileHeader FileHeader;
    internal DataHeader DataHeader;
    private readonly ContentBuilder content;
    /// <summary>
    /// Holds the UTF-8 text from SetBufferText. ToStream copies it right after the record content.
    /// </summary>
    private readonly MemoryStream bufferStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();

    /// <summary>
    /// Sets the header defaults that ToStream writes unless a setter changes them. FatStart starts
    /// as uint.MaxValue.
    /// </summary>
    public CompoundFileWriter()
    {
        DataHeader = new DataHeader();
        DataHeader.Version = 1;
        FileHeader = new FileHeader();
        FileHeader.ExtendedSize = 1297039945u;
        FileHeader.ContentOffset = 264u;
        FileHeader.SectionOffset = 2u;
        FileHeader.CodePage = CodePageValue.Utf8;
        FileHeader.DefaultWidth = 8u;
        FileHeader.SectorTableCount = 8u;
        FileHeader.FatStart = uint.MaxValue;
        FileHeader.ChecksumFlag = 1;
        FileHeader.Header = HeaderInfo2.Default;
        content = new ContentBuilder();
    }

    public uint GetFlags()
    {
        return DataHeader.Flags;
    }

    public void SetFlags(uint value)
    {
        DataHeader.Flags = value;
    }

    public void SetVersion(ushort value)
    {
        DataHeader.Version = value;
    }

    /// <summary>
    /// The value stored in SectorIndexO is written twice in the header by ToStream.
    /// </summary>
    public void SetStartRow(uint value)
    {
        FileHeader.SectorIndexO = value;
    }

    /// <summary>
    /// Reserved14 is likewise written twice by ToStream, each time right after SectorIndexO.
    /// </summary>
    public void SetEndRow(uint value)
    {
        FileHeader.Reserved14 = value;
    }

    public void SetStartColumn(uint value)
    {
        FileHeader.DifatStart = value;
    }

    public void SetEndColumn(uint value)
    {
        FileHeader.MiniFatStart = value;
    }

    public uint GetSheetCount()
    {
        return FileHeader.SectorIndexL;
    }

    public void SetSheetCount(uint value)
    {
        FileHeader.SectorIndexL = value;
    }

    public void SetChecksum(uint value)
    {
        FileHeader.Checksum = value;
    }

    public void SetSeed(uint value)
    {
        FileHeader.SectorIndexK = value;
    }

    public void SetSortKey(uint value)
    {
        FileHeader.RootStart = value;
    }

    public void SetColumnCount(ushort value)
    {
        DataHeader.ColumnCount = value;
    }

    public void SetRowCount(ushort value)
    {
        DataHeader.RowCount = value;
    }

    public Stream ToStream()
    {
        MemoryStream contentStream = content.ToMemoryStream();
        uint contentLength = (uint)contentStream.Length;
        // The content starts at the fixed offset 280, so the table follows it. For example, 100
        // bytes of content give tableStart 380.
        uint tableStart = 280u + contentLength;
        uint tableSize = (uint)bufferStream.Length;
        // Padding to the next 4-byte boundary. With tableStart 380 and tableSize 5, the sum 385 %
        // 4 = 1 gives (4 − 1) % 4 = 3 zero bytes. An already aligned sum gives (4 − 0) % 4 = 0,
        // not 4.
        long padding = (4u - (tableStart + tableSize) % 4u) % 4u;
        FileHeader.TableStart = tableStart;
        FileHeader.TableSize = tableSize;
        byte[] randomBytes = new byte[4];
        // Fills ExtendedFlags with four random bytes, so the header differs on every call.
        CellsHelper.SharedRandom.NextBytes(randomBytes);
        FileHeader.ExtendedFlags = BitConverter.ToUInt32(randomBytes, 0);
        MemoryStream stream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        BigEndianWriter writer = new BigEndianWriter(stream);
        writer.Write(DataHeader.Version);
        writer.Write((ushort)0);
        writer.Write(DataHeader.Flags);
        writer.Write(DataHeader.ColumnCount);
        writer.Write(DataHeader.RowCount);
        writer.Write(0u);
        writer.Write(FileHeader.ExtendedSize);
        writer.Write(FileHeader.ContentOffset);
        writer.Write(2u);
        writer.Write((uint)FileHeader.CodePage);
        writer.Write(FileHeader.ExtendedFlags);
        writer.Write(FileHeader.DefaultWidth);
        writer.Write(FileHeader.Checksum);
        // Nine uint.MaxValue words fill this run of header slots.
        for (int i = 0; i < 9; i++)
        {
            writer.Write(uint.MaxValue);
        }
        writer.Write(FileHeader.SectorIndexK);
        writer.Write(tableStart);
        writer.Write(tableSize);
        // The table's position and length are written from the locals computed above, the same
        // values just stored in FileHeader.
        writer.Write(9u);
        writer.Write(0u);
        writer.Write(0u);
        writer.Write(FileHeader.SectorTableCount);
        writer.Write(FileHeader.RootStart);
        writer.Write(FileHeader.SectorIndexL);
        for (int i = 0; i < 3; i++)
        {
            writer.Write(0u);
        }
        writer.Write((uint)FileHeader.Header);
        for (int i = 0; i < 11; i++)
        {
            writer.Write(0u);
        }
        writer.Write(FileHeader.SectorIndexO);
        writer.Write(FileHeader.Reserved14);
        writer.Write(0u);
        writer.Write(0u);
        writer.Write(FileHeader.SectorIndexO);
        writer.Write(FileHeader.Reserved14);
        writer.Write(FileHeader.SectorIndexP);
        writer.Write(1u);
        writer.Write(FileHeader.SectorIndexQ);
        writer.Write(1u);
        for (int i = 0; i < 6; i++)
        {
            writer.Write(0u);
        }
        writer.Write((ushort)FileHeader.FlagKindValue);
        writer.Write(FileHeader.ChecksumFlag);
        writer.Write(FileHeader.FatStart);
        writer.Write(FileHeader.MiniFatStart);
        writer.Write(FileHeader.DifatStart);
        writer.Write(uint.MaxValue);
        writer.Write(FileHeader.RangeStart);
        // Jumps to offset 280 so the content always lands there. A MemoryStream zero-fills any gap
        // between the header's end and a write past its length.
        stream.Position = 280L;
        BinaryHelper2.CopyStreamFromStart(contentStream, stream);
        // Rewinds the buffer before copying it after the content.
        bufferStream.Position = 0L;
        BinaryHelper2.CopyStreamFromStart(bufferStream, stream);
        // Appends the zero bytes computed above, so the stream ends on a 4-byte boundary.
        for (int i = 0; i < (int)padding; i++)
        {
            stream.WriteByte(0);
        }
        // Rewinds the returned stream so the caller reads from the first header byte.
        stream.Position = 0L;
        return stream;
    }

    public void AddIntValue(RecordTag tag, uint value)
    {
        content.Add(tag, value);
    }

    public void AddStringValue(RecordTag tag, string value)
    {
        content.Add(tag, value);
    }

    public void SetBufferText(string text)
    {
        // Encodes without a byte-order mark. A null text makes GetBytes throw
        // ArgumentNullException before the old buffer is cleared.
        byte[] bytes = new UTF8Encoding(false).GetBytes(text);
        // Truncating first means a shorter text fully replaces a longer earlier one.
        bufferStream.SetLength(0L);
        bufferStream.Write(bytes, 0, bytes.Length);
        bufferStream.Position = 0L;
    }

    public void Dispose()
    {
        bufferStream.Dispose();
        content.Dispose();
    }
}
