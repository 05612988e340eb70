/*
 * Gives WOFF-style readers shared steps: reading the header fields, reading 20-byte table
 * directory entries, checking those entries against each other and the header, and turning each
 * entry into a TableRecord, decompressed when its stored length differs from its original length.
 * ValidateTables uses the header's index as the entry count and its offset as the upper bound for
 * table data.
 */
using Aspose.Font.WoffExceptions;

internal abstract class WoffReaderBase
{
    /// <summary>
    /// Plain holder for one directory entry's tag, offset, compressed and original lengths, and
    /// checksum.
    /// </summary>
    protected sealed class TableDirectoryEntry
    {
        #region Fields

        private string _Tag;
        private uint _Offset;
        private uint _CompLength;
        private uint _OrigLength;
        private uint _Checksum;

        #endregion

        #region Methods

        public string GetTag()
        {
            return this._Tag;
        }

        public void SetTag(string value)
        {
            this._Tag = value;
        }

        public uint GetOffset()
        {
            return this._Offset;
        }

        public void SetOffset(uint value)
        {
            this._Offset = value;
        }

        public uint GetCompLength()
        {
            return this._CompLength;
        }

        public void SetCompLength(uint value)
        {
            this._CompLength = value;
        }

        public uint GetOrigLength()
        {
            return this._OrigLength;
        }

        public void SetOrigLength(uint value)
        {
            this._OrigLength = value;
        }

        public uint GetChecksum()
        {
            return this._Checksum;
        }

        public void SetChecksum(uint value)
        {
            this._Checksum = value;
        }

        #endregion
    }

    #region Static methods

    /// <summary>
    /// Reads a 4-character ASCII tag followed by four UInt32 values in the order offset, compressed
    /// length, original length and checksum.
    /// </summary>
    protected WoffReaderBase.TableDirectoryEntry ReadDirectoryEntry(BinaryFontReader reader)
    {
        var entry = new WoffReaderBase.TableDirectoryEntry();

        entry.SetTag(reader.ReadAscii(4));
        entry.SetOffset(reader.ReadUInt32());
        entry.SetCompLength(reader.ReadUInt32());
        entry.SetOrigLength(reader.ReadUInt32());
        entry.SetChecksum(reader.ReadUInt32());

        return entry;
    }

    /// <summary>
    /// Checks the first header.GetIndex() entries, so the array must hold at least that many.
    /// </summary>
    protected void ValidateTables(TableDirectoryEntry[] entries, FontTableHeader header)
    {
        for (var index = 0; index < header.GetIndex(); index++)
        {
            // Compressed data may not be longer than the original data.
            if (entries[index].GetCompLength() > entries[index].GetOrigLength())
            {
                throw new WoffFormatException(string.Format(StringDecoder.GetString(1905187540), entries[index].GetTag()));
            }

            // This addition is done in 64 bits so very large values cannot wrap past the bound check.
            if ((ulong) entries[index].GetOffset() + entries[index].GetCompLength() > header.GetOffset())
            {
                throw new WoffFormatException(string.Format(StringDecoder.GetString(1905187664), entries[index].GetTag()));
            }

            // Every later entry is compared with this one using inclusive end offsets. For
            // example, offset 100 with length 20 covers 100 to 119, so an entry starting at 119
            // overlaps and one starting at 120 does not.
            for (var i2 = index + 1; i2 < header.GetIndex(); i2++)
            {
                uint num2 = entries[index].GetOffset();
                uint num3 = entries[index].GetOffset() + entries[index].GetCompLength() - 1;
                uint num4 = entries[i2].GetOffset();
                uint num5 = entries[i2].GetOffset() + entries[i2].GetCompLength() - 1;
                if (this.RangesOverlap(num2, num3, num4, num5))
                {
                    throw new WoffFormatException(string.Format(StringDecoder.GetString(1905187783), entries[index].GetTag(), entries[i2].GetTag()));
                }
            }
        }
    }

    /// <summary>
    /// Seeks to the entry's offset. Equal lengths mean the bytes are read as they are; otherwise
    /// the compressed bytes go through Decompress. Length is taken from the resulting data, not
    /// from the directory's original length.
    /// </summary>
    protected TtfFontWriter2.TableRecord ReadTable(BinaryFontReader reader, TableDirectoryEntry entry)
    {
        TtfFontWriter2.TableRecord record = new TtfFontWriter2.TableRecord();
        record.Tag = entry.GetTag();
        record.Checksum = entry.GetChecksum();
        reader.SeekTo(entry.GetOffset());
        if (entry.GetCompLength() == entry.GetOrigLength())
        {
            record.Data = reader.ReadBytes((int) entry.GetOrigLength());
        }
        else
        {
            byte[] compressed = reader.ReadBytes((int) entry.GetCompLength());
            record.Data = this.Decompress(compressed);
        }

        record.Length = (uint) record.Data.Length;
        return record;
    }

    /// <summary>
    /// Reads 40 bytes in a fixed order: two UInt32, two UInt16, one UInt32, two UInt16 and five
    /// UInt32.
    /// </summary>
    protected void ReadHeader(BinaryFontReader reader, FontTableHeader header)
    {
        header.SetLength(reader.ReadUInt32());
        header.SetOffset(reader.ReadUInt32());
        header.SetIndex(reader.ReadUInt16());
        header.SetFormat(reader.ReadUInt16());
        header.SetChecksum(reader.ReadUInt32());
        header.SetAscent(reader.ReadUInt16());
        header.SetDescent(reader.ReadUInt16());
        header.SetLineGap(reader.ReadUInt32());
        header.SetAdvanceWidth(reader.ReadUInt32());
        header.SetXMin(reader.ReadUInt32());
        header.SetYMin(reader.ReadUInt32());
        header.SetXMax(reader.ReadUInt32());
    }

    /// <summary>
    /// Inclusive ranges overlap when each one starts no later than the other ends, so [100, 119]
    /// and [119, 130] overlap.
    /// </summary>
    protected bool RangesOverlap(uint start1, uint end1, uint start2, uint end2)
    {
        return start1 <= end2 && start2 <= end1;
    }

    /// <summary>
    /// Hands the bytes to ByteCodec.epm and returns its result.
    /// </summary>
    protected byte[] Decompress(byte[] data)
    {
        return ByteCodec.epm(data);
    }

    #endregion
}
