using System.IO;

/// <summary>
/// Packs the package entries and, optionally, the symbol records into one archive: a header, an
/// index of record headers, the encoded data block, and padding to a 4-byte boundary.
/// </summary>
internal class ArchiveWriter3 : GeometryEncoder
{
    public virtual void WriteArchive()
    {
        BitFlagsHolder header = new BitFlagsHolder();
        header.SetBaseAddress(2001684018u);
        byte[] data;
        byte[] index;
        int count = Source.GetPackage().Entries.Keys.Count;
        uint totalSize;
        int padding;

        FileHeader fileHeader = Source.GetPackage().GetHeader();
        if (fileHeader == null)
        {
            // Without a stored header and without entries there is nothing to derive an entry
            // point from.
            if (count == 0)
            {
                throw new ElementNotFoundException(StringDecoder2.GetString(1580491259));
            }
            fileHeader = CellHelper.CreateBitInfo(count, 65536u);
        }
        header.SetEntryPoint(fileHeader.GetId());
        WriteDefaults(header);

        bool hasFirstSpecial = false;
        bool hasSecondSpecial = false;
        totalSize = 0u;

        using (MemoryStream indexStream = new MemoryStream())
        using (FontWriter3 indexWriter = new FontWriter3(indexStream, false))
        using (MemoryStream dataStream = new MemoryStream())
        {
            foreach (string key in Source.GetPackage().Entries.Keys)
            {
                // The two special entries are held back so they are written last, after all other
                // entries and symbols.
                if (key == StringDecoder2.GetString(1580594183))
                {
                    hasFirstSpecial = true;
                }
                else if (key == StringDecoder2.GetString(1580594200))
                {
                    hasSecondSpecial = true;
                }
                else
                {
                    RecordHeader record = BuildRecord(dataStream, Source.GetPackage().Entries[key], key);
                    WriteRecord(record, indexWriter);
                    totalSize += record.GetPrimaryValue();
                }
            }

            // Symbols are added only when Options is at its default value; count grows with each
            // symbol written so the header matches the index.
            if (Options == default)
            {
                foreach (NamedSymbolRecord symbol in Source.GetPackage().GetSymbols())
                {
                    if (!IsEntrySkipped(symbol.GetLabel()))
                    {
                        RecordHeader record = BuildRecord(dataStream, symbol, symbol.GetLabel());
                        WriteRecord(record, indexWriter);
                        totalSize += record.GetPrimaryValue();
                        count++;
                    }
                }
            }

            // Both special entries must exist; if only one is present, it is left out entirely.
            if (hasFirstSpecial & hasSecondSpecial)
            {
                WriteSpecialEntries(dataStream, indexWriter, ref totalSize);
            }

            // MemoryStream.ToArray still works after Close, so the buffers are read out here.
            dataStream.Close();
            indexStream.Close();
            data = dataStream.ToArray();
            index = indexStream.ToArray();
        }

        header.SetDataSize((uint)count);
        data = DataCodec.TransformPrefix(data, data.Length);
        header.SetFlags3((uint)data.Length);
        // Example: 3 records totalling 100 bytes give 12 + 48 + 100 = 160.
        header.SetFlags((uint)(12 + 16 * count + (long)totalSize));

        // Example: 48 + 30 + 101 = 179, remainder 3, so 1 zero byte pads the total to 180.
        int size = 48 + index.Length + data.Length;
        int remainder = size % 4;
        padding = remainder == 0 ? 0 : 4 - remainder;
        header.SetCodeSize((uint)(size + padding));

        using (FontWriter3 outputWriter = new FontWriter3(OutputStream, false))
        {
            WriteMetrics(header, outputWriter);
            OutputStream.Write(index, 0, index.Length);
            OutputStream.Write(data, 0, data.Length);
            if (padding != 0)
            {
                byte[] zeros = new byte[padding];
                OutputStream.Write(zeros, 0, padding);
            }
        }
    }

    protected virtual void WriteSpecialEntries(MemoryStream stream, FontWriter3 writer, ref uint totalSize)
    {
        RecordHeader record = BuildRecord(stream, Source.GetPackage().Entries[StringDecoder2.GetString(1580594183)], StringDecoder2.GetString(1580594183));
        WriteRecord(record, writer);
        totalSize = totalSize + record.GetPrimaryValue();
        record = BuildRecord(stream, Source.GetPackage().Entries[StringDecoder2.GetString(1580594200)], StringDecoder2.GetString(1580594200));
        WriteRecord(record, writer);
        totalSize = totalSize + record.GetPrimaryValue();
    }

    protected override RecordHeader BuildRecord(MemoryStream stream, DataBlock7 block, string name)
    {
        RecordHeader record = new RecordHeader();
        byte kind;
        byte[] bytes;
        uint length;
        uint reserved;
        block.Serialize(out bytes, out length, out reserved);
        // The length reported by Serialize is replaced by the real buffer length so the index
        // matches the bytes written.
        if (length != bytes.Length)
        {
            length = (uint)bytes.Length;
        }
        kind = GetNameIndex(name);
        // Kind 63 marks a name without its own index, so the name's four-character tag hash is
        // stored instead.
        if (kind == 63)
        {
            record.SetFirstValue((uint)CellHelper.HashFourCharTag(name));
        }
        if (name == StringDecoder2.GetString(1580594183) || name == StringDecoder2.GetString(1580594200))
        {
            // Sets the top two bits of the kind byte for the two special entries.
            kind |= 192;
        }
        record.SetKind(kind);
        record.SetPrimaryValue(length);
        stream.Write(bytes, 0, bytes.Length);
        return record;
    }

    protected virtual bool IsEntrySkipped(string name)
    {
        return false;
    }
}
