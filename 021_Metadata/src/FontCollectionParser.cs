/*
 * Reads font files and font collections through one BinaryFieldReader, and every public method
 * resets its position. The first 32-bit value selects the layout. One of three single-font
 * signatures means a single font at offset 0, and the collection signature means per-font offsets
 * read by TableCollectionReader. Anything else is rejected. For each font the 12-byte offset table
 * header is read, then its 16-byte table records back to back. Tables that get a handler from
 * HandlerFactory are read and passed to a FontNameWriter, which fills an OpenTypeFont.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Font;

internal sealed partial class FontCollectionParser
{
    public delegate void FontCallback(OpenTypeFont font, RecordWriterBase table);

    private sealed partial class OffsetTableHeader
    {
        /// <summary>
        /// Fields follow the header's read order: a 4-byte version, the table count, then three
        /// 16-bit search fields, 12 bytes in all.
        /// </summary>
        private OpenTypeVersion version;
        private ushort numTables;
        private ushort searchRange;
        private ushort entrySelector;
        private ushort rangeShift;
    }

    private readonly BinaryFieldReader reader;

    public FontCollectionParser(System.IO.Stream stream)
    {
        this.reader = new BinaryFieldReader(stream);
    }

    /// <summary>
    /// Checks only the first font: for a collection it seeks to the first font offset. It returns
    /// true as soon as one table record carries the tag from the string table, and false if none
    /// does or the signature is unknown.
    /// </summary>
    public bool IsValidFont()
    {
        this.reader.SetPosition(0L);
        uint signature = reader.ReadUInt32();
        uint offset;
        if (signature == 65536u || (signature == 1330926671u || signature == 1953658213u))
        {
            offset = 0u;
        }
        else if (signature == 1953784678u)
        {
            TableCollectionReader collection = new TableCollectionReader();
            collection.Read(this.reader);
            offset = collection.GetFontOffsets()[0];
        }
        else
        {
            return false;
        }
        this.reader.SetPosition((long)offset);
        FontCollectionParser.OffsetTableHeader header = this.ReadOffsetTableHeader();
        for (int i = 0; i < header.GetNumTables(); i++)
        {
            if (this.ReadTableRecord().GetTag() == StringTable.GetTagName(-510295266))
            {
                return true;
            }
        }
        return false;
    }

    public OpenTypeFont[] ParseFonts(FontNameWriter writer)
    {
        this.reader.SetPosition(0L);
        int i;
        uint signature = this.reader.ReadUInt32();
        uint[] offsets;
        DigitalSignatureTable signatureTable = null;
        if (signature == 65536u || (signature == 1330926671u || signature == 1953658213u))
        {
            // A new one-element array holds 0, so the single font is parsed from the start of the
            // file.
            offsets = new uint[1];
        }
        else if (signature == 1953784678u)
        {
            TableCollectionReader collection = new TableCollectionReader();
            collection.Read(this.reader);
            offsets = collection.GetFontOffsets();
            signatureTable = collection.GetDigitalSignatureTable();
        }
        else
        {
            throw new GalnoRas.Metadata.Exceptions.InvalidFormatException(StringTable.GetTagName(-510295299));
        }
        OpenTypeFont[] fonts = new OpenTypeFont[offsets.Length];
        for (i = 0; i < offsets.Length; i++)
        {
            fonts[i] = this.ParseFont(offsets[i], writer);
        }
        // A collection's digital signature table is passed to the writer once, with the first font
        // set as the writer's target.
        if (signatureTable != null)
        {
            writer.Font = fonts[0];
            writer.ReadTable(signatureTable);
        }
        return fonts;
    }

    private OpenTypeFont ParseFont(uint offset, FontNameWriter writer)
    {
        this.reader.SetPosition((long)offset);
        FontCollectionParser.OffsetTableHeader header = this.ReadOffsetTableHeader();
        if (header.GetVersion() != OpenTypeVersion.TrueType)
        {
            if (header.GetVersion() != OpenTypeVersion.Cff && header.GetVersion() != OpenTypeVersion.TrueTypeOsX)
            {
                throw new GalnoRas.Metadata.Exceptions.InvalidFormatException();
            }
        }
        OpenTypeFont font = new OpenTypeFont();
        font.SetSfntVersion(header.GetVersion());
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<OpenTypeTableRecord, RecordWriterBase>> tables = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<OpenTypeTableRecord, RecordWriterBase>>();
        // All records are read before any table data, so the back-to-back record reads stay
        // contiguous on the shared reader. Tags without a handler are skipped.
        for (int i = 0; i < header.GetNumTables(); i++)
        {
            OpenTypeTableRecord record = this.ReadTableRecord();
            RecordWriterBase table = HandlerFactory.Create(record.GetTag());
            if (table != null)
            {
                tables.Add(new System.Collections.Generic.KeyValuePair<OpenTypeTableRecord, RecordWriterBase>(record, table));
            }
        }
        // The writer's Font must be set before tables are passed in. ApplyNameRecords runs only
        // after every table of this font has been read.
        writer.Font = font;
        foreach (System.Collections.Generic.KeyValuePair<OpenTypeTableRecord, RecordWriterBase> entry in tables)
        {
            entry.Value.WriteRecord(entry.Key, this.reader);
            writer.ReadTable(entry.Value);
        }
        writer.ApplyNameRecords();
        return font;
    }

    private FontCollectionParser.OffsetTableHeader ReadOffsetTableHeader()
    {
        FontCollectionParser.OffsetTableHeader header = new FontCollectionParser.OffsetTableHeader();
        header.SetVersion((OpenTypeVersion)this.reader.ReadUInt32());
        header.SetNumTables(this.reader.ReadUInt16());
        header.SetSearchRange(this.reader.ReadUInt16());
        header.SetEntrySelector(reader.ReadUInt16());
        header.SetRangeShift(reader.ReadUInt16());
        return header;
    }

    private OpenTypeTableRecord ReadTableRecord()
    {
        OpenTypeTableRecord record = new OpenTypeTableRecord();
        // A table record is 16 bytes: four-character tag, checksum, offset and length.
        record.SetTag(this.reader.ReadFourCc());
        record.SetChecksum(this.reader.ReadUInt32());
        record.SetOffset(this.reader.ReadUInt32());
        record.SetLength(reader.ReadUInt32());
        return record;
    }
}
