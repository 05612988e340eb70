/*
 * Reads a compressed font table directory: it first reads one header per table, then a compressed
 * block whose length comes from the header, decompresses it and slices each table out into a map
 * keyed by table name in ordinal order. A running offset carries each table on from where the
 * previous one ended. WriteGlyphTables then runs over the decompressed data, the headers and the
 * map, using the GlyphTableState set before the loop.
 */
using System.Collections.Generic;

internal sealed class EntryReader : CompressedGlyphCodec, ISortedTableProvider
{
    private BigEndianReader _reader;

    private BitFlagsHolder _header;

    public EntryReader(BigEndianReader reader, BitFlagsHolder header)
    {
        _reader = reader;
        _header = header;
    }

    public SortedDictionary<string, FontWriter2.TableEntry> CreateSortedMap()
    {
        SortedDictionary<string, FontWriter2.TableEntry> sortedDictionary = new SortedDictionary<string, FontWriter2.TableEntry>(System.StringComparer.Ordinal);
        CompressedGlyphCodec.TableEntry[] array = new CompressedGlyphCodec.TableEntry[(int)_header.GetDataSize()];
        for (int i = 0; i < _header.GetDataSize(); i++)
        {
            array[i] = ReadEntryHeader(_reader);
        }
        // Fails early when fewer bytes remain than the compressed length declared in the header,
        // rather than reading a short block.
        if (ReadSpan(_reader) < _header.GetFlags3())
        {
            throw new DataFormatException(string.Format(StringDecoder2.GetString(1580492224), _header.GetFlags3(), ReadSpan(_reader)));
        }
        byte[] compressed = _reader.ReadBytes((int)_header.GetFlags3());
        byte[] array2 = DataCodec.TransformAll(compressed);
        // Checks the headers against the decompressed length before any table is sliced out.
        ValidateTotalSize(array, (uint)array2.Length);
        State = new CompressedGlyphCodec.GlyphTableState();
        int num = 0;
        for (int i = 0; i < _header.GetDataSize(); i++)
        {
            sortedDictionary[array[i].GetName()] = ReadTableEntry(array2, array[i], i, ref num);
            // num is the running offset into the decompressed data; passing its end means the
            // headers described more data than exists.
            if (num > array2.Length)
            {
                throw new DataFormatException(StringDecoder2.GetString(1580492208));
            }
        }
        WriteGlyphTables(array2, array, sortedDictionary);
        return sortedDictionary;
    }

    public ImageHeader3 GetHost()
    {
        return _header;
    }
}
