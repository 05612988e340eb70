/*
 * Builds record objects from raw byte buffers or from typed indices. The format number given at
 * construction chooses between two families of record classes: formats up to 5 use one family and
 * higher formats use the other. Every record it creates shares one ShapeTextResolver, which also
 * receives the context passed to WriteRecord. ReadRecordForShape reads a type byte, sends types 10
 * to 239 to a per-column record and all other types through CreateRecordByType. CreateTypedRecord
 * builds records from indices instead and needs SetStringTable first for its string-indexed types.
 */
using System;
using System.Collections;
using Aspose.Diagram;

internal sealed class RecordFactory : RecordFactory2
{
    /// <summary>
    /// Set only by WriteRecord and returned by CreateRecord; CreateShapeRecord reads the current
    /// shape from it when no shape is given, so it must be set before such calls.
    /// </summary>
    private ConversionContext context;

    /// <summary>
    /// Created once per factory and handed to every record built, so all records resolve text and
    /// shapes through the same instance.
    /// </summary>
    private ShapeTextResolver textResolver;

    /// <summary>
    /// Stays null until SetStringTable is called; the string-indexed branches of CreateTypedRecord
    /// read its strings list.
    /// </summary>
    private DiagramStringTable stringTable;


    /// <summary>
    /// Only the keys are used; the values are all empty and are never read here. Together with the
    /// 10 to 239 range, these keys define what IsSupported accepts.
    /// </summary>
    private Hashtable supportedTypes = new Hashtable();

    private int format;

    /// <summary>
    /// Maps a record type name from the string table to its numeric type id, read through
    /// HasTypeName and GetTypeId.
    /// </summary>
    private Hashtable typeNames = new Hashtable();

    public RecordFactory(int format)
        : base()

    {
        this.format = format;
        textResolver = new ShapeTextResolver(format);
        // Registers the sixteen fixed type ids that are handled outside the 10 to 239 column
        // range: 3 to 9, 240 to 247, and 1.
        supportedTypes.Add(3, string.Empty);
        supportedTypes.Add(4, string.Empty);
        supportedTypes.Add(5, string.Empty);
        supportedTypes.Add(6, string.Empty);
        supportedTypes.Add(7, string.Empty);
        supportedTypes.Add(8, string.Empty);
        supportedTypes.Add(9, string.Empty);
        supportedTypes.Add(240, string.Empty);
        supportedTypes.Add(241, string.Empty);
        supportedTypes.Add(242, string.Empty);
        supportedTypes.Add(243, string.Empty);
        supportedTypes.Add(244, string.Empty);
        supportedTypes.Add(245, string.Empty);
        supportedTypes.Add(246, string.Empty);
        supportedTypes.Add(247, string.Empty);
        supportedTypes.Add(1, string.Empty);
        // Sixteen names map to ids 3 to 9 and 240 to 247 as above, but the last name maps to 10
        // rather than 1, so CreateTypedRecord sends it to its cell formula branch.
        typeNames.Add(StringTable.GetString2(-231422001), 3);
        typeNames.Add(StringTable.GetString2(-231412851), 4);
        typeNames.Add(StringTable.GetString2(-231412864), 5);
        typeNames.Add(StringTable.GetString2(-231412837), 6);
        typeNames.Add(StringTable.GetString2(-231413143), 7);
        typeNames.Add(StringTable.GetString2(-231413125), 8);
        typeNames.Add(StringTable.GetString2(-231413176), 9);
        typeNames.Add(StringTable.GetString2(-231413153), 240);
        typeNames.Add(StringTable.GetString2(-231413203), 241);
        typeNames.Add(StringTable.GetString2(-231413214), 242);
        typeNames.Add(StringTable.GetString2(-231413195), 243);
        typeNames.Add(StringTable.GetString2(-231413240), 244);
        typeNames.Add(StringTable.GetString2(-231413224), 245);
        typeNames.Add(StringTable.GetString2(-231420028), 246);
        typeNames.Add(StringTable.GetString2(-231413009), 247);
        typeNames.Add(StringTable.GetString2(-231412993), 10);
    }

    /// <summary>
    /// Returns the context stored by WriteRecord, or null if WriteRecord has not run yet.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override ConversionContext CreateRecord()
    {
        return context;
    }

    /// <summary>
    /// Exposes the shared text resolver that every record from this factory was given.
    /// </summary>
    public ShapeTextResolver GetBuffer()
    {
        return textResolver;
    }

    /// <summary>
    /// Reads a record with no shape override, so type 7 records fall back to the context's current
    /// shape.
    /// </summary>
    [ConditionalWrite(true)]
    public override RecordBase ReadRecord(byte[] buffer, int offset)
    {
        return ReadRecordForShape(buffer, offset, null);
    }

    /// <summary>
    /// Dispatches on a type byte whose position depends on the format; types 10 to 239 always
    /// become a per-column record and never reach CreateRecordByType.
    /// </summary>
    [ConditionalWrite(true)]
    public override RecordBase ReadRecordForShape(byte[] buffer, int offset, Shape shape)
    {
        int type;
        if (format <= 5)
        {
            // Formats up to 5 keep the type at offset+3; for example, byte 12 there yields a
            // ColumnRecord that prints as column 3.
            type = buffer[offset + 3];
            if (type >= 10 && type < 240)
            {
                return new ColumnRecord(buffer, offset, textResolver);
            }
        }
        else
        {
            // Higher formats keep the type two bytes later, at offset+5.
            type = buffer[offset + 5];
            if (type >= 10 && type < 240)
            {
                return new CellFormulaRecord(buffer, offset, textResolver);
            }
        }

        // Types below 10 and from 240 up go here; any type without a case comes back as null.
        return CreateRecordByType(type, buffer, offset, shape);
    }

    /// <summary>
    /// Builds a record from indices instead of bytes. A value of -1 in rowIndex or stringIndex
    /// means that index is absent. The result is null when the index a type needs is absent, or
    /// when the type has no case, such as 1.
    /// </summary>
    public RecordBase CreateTypedRecord(int type, int column, int position, int rowIndex, int stringIndex)
    {
        RecordBase record = null;
        int recordType = type;
        switch (recordType)
        {
            case 10:
            {
                // Column is one-based here: column 1 becomes type 10, matching the column - 10 + 1
                // numbering that ColumnRecord prints.
                record = new CellFormulaRecord(column - 1 + 10, position, rowIndex, textResolver);
                break;
            }

            case 7:
            {
                // Type 7 prefers the row index and uses the string index only when no row is
                // given; with neither, the record stays null.
                if (rowIndex != -1)
                {
                    // Row-based records receive rowIndex - 1, so row 1 becomes 0.
                    record = new ShapeNumberingField(type, position, rowIndex - 1, textResolver);
                }
                else if (stringIndex != -1)
                {
                    // String-based records receive stringIndex unchanged plus the table's strings;
                    // this throws if SetStringTable was never called, because stringTable is still
                    // null.
                    record = new NamedChunk(type, position, stringIndex, textResolver, stringTable.strings);
                }

                break;
            }

            case 3:
            {
                if (rowIndex != -1)
                {
                    record = new ShapeDataEntry(type, position, rowIndex - 1, textResolver);
                }

                break;
            }

            case 4:
            {
                if (rowIndex != -1)
                {
                    record = new DrawingRecord(type, position, rowIndex - 1, textResolver);
                }

                break;
            }

            case 5:
            {
                if (rowIndex != -1)
                {
                    record = new SymbolReference(position, rowIndex - 1, textResolver);
                }

                break;
            }

            case 6:
            {
                if (rowIndex != -1)
                {
                    record = new ShapeEntry(type, position, rowIndex - 1, textResolver);
                }

                break;
            }

            case 8:
            {
                if (rowIndex != -1)
                {
                    record = new NamedRecord11(type, position, rowIndex - 1, textResolver);
                }

                break;
            }

            case 9:
            {
                if (stringIndex != -1)
                {
                    record = new ControlMapper(type, position, stringIndex, textResolver, stringTable.strings);
                }

                break;
            }

            case 240:
            {
                if (stringIndex != -1)
                {
                    record = new jg(type, position, stringIndex, textResolver, stringTable.strings);
                }

                break;
            }

            case 241:
            {
                if (rowIndex != -1)
                {
                    record = new NamedChunk2(type, position, rowIndex - 1, textResolver);
                }

                break;
            }

            case 242:
            {
                if (stringIndex != -1)
                {
                    record = new UserSectionRecord(type, position, stringIndex, textResolver, stringTable.strings);
                }

                break;
            }

            case 243:
            {
                if (stringIndex != -1)
                {
                    record = new mu(type, position, stringIndex, textResolver, stringTable.strings);
                }

                break;
            }

            case 244:
            {
                if (stringIndex != -1)
                {
                    record = new ResourceRecord(type, position, stringIndex, textResolver, stringTable.strings);
                }

                break;
            }

            case 245:
            {
                if (rowIndex != -1)
                {
                    record = new RecordEntry2(type, position, rowIndex - 1, textResolver);
                }

                break;
            }

            case 246:
            {
                if (rowIndex != -1)
                {
                    record = new BinaryRecord6(type, position, rowIndex - 1, textResolver);
                }

                break;
            }

            case 247:
            {
                if (stringIndex != -1)
                {
                    record = new StringListEntry(type, position, stringIndex, textResolver, stringTable.strings);
                }

                break;
            }
        }

        return record;
    }

    /// <summary>
    /// Stores the conversion context and forwards it to the shared resolver, so records resolve
    /// against it from then on.
    /// </summary>
    public override void WriteRecord(ConversionContext value)
    {
        context = value;
        textResolver.SetDrawing(value);
    }

    /// <summary>
    /// Must be called before any string-indexed CreateTypedRecord call.
    /// </summary>
    public void SetStringTable(DiagramStringTable value)
    {
        stringTable = value;
    }

    /// <summary>
    /// Returns true for the whole 10 to 239 column range and for the sixteen registered ids; for
    /// example, 100 and 245 are supported, while 2 and 248 are not.
    /// </summary>
    public override bool IsSupported(int type)
    {
        if (type >= 10 && type < 240)
        {
            return true;
        }

        return supportedTypes.ContainsKey(type);
    }

    public bool HasTypeName(string name)
    {
        return typeNames.ContainsKey(name);
    }

    /// <summary>
    /// Unboxes the stored id directly; an unknown name yields null from the Hashtable and the cast
    /// then throws, so check HasTypeName first.
    /// </summary>
    public int GetTypeId(string name)
    {
        return (int) typeNames[name];
    }

    /// <summary>
    /// Maps a fixed type id to its builder; type 7 is handled before the switch and is the only
    /// case that receives the shape.
    /// </summary>
    [ConditionalWrite(true)]
    private RecordBase CreateRecordByType(int type, byte[] buffer, int offset, Shape shape)
    {
        try
        {
            if (type == 7)
            {
                return CreateShapeRecord(buffer, offset, shape);
            }

            switch (type)
            {
                case 3:
                {
                    return CreateCountedRecord(buffer, offset);
                }

                case 4:
                {
                    return CreateRecordTag4(buffer, offset);
                }

                case 5:
                {
                    return CreateRecordTag5(buffer, offset);
                }

                case 6:
                {
                    return CreateRecordTag6(buffer, offset);
                }

                case 8:
                {
                    return CreateRecordTag8(buffer, offset);
                }

                case 9:
                {
                    return CreateRecordTag9(buffer, offset);
                }

                case 240:
                {
                    return CreateRecordTag240(buffer, offset);
                }

                case 241:
                {
                    return CreateRecordTag241(buffer, offset);
                }

                case 242:
                {
                    return CreateRecordTag242(buffer, offset);
                }

                case 243:
                {
                    return CreateRecordTag243(buffer, offset);
                }

                case 244:
                {
                    return CreateRecordTag244(buffer, offset);
                }

                case 245:
                {
                    return CreateRecordTag245(buffer, offset);
                }

                case 246:
                {
                    return CreateRecordTag246(buffer, offset);
                }

                case 247:
                {
                    return CreateRecordTag247(buffer, offset);
                }

                case 1:
                {
                    return CreateVersionedRecord(buffer, offset);
                }
            }
        }
        catch (Exception exc)
        {
            throw exc;
        }

        // Reached only when no case matched, for example for type 2 or 248.
        return null;
    }

    /// <summary>
    /// Chooses between two variants by a sub-type byte, read at offset+4 in formats up to 5 and at
    /// offset+6 otherwise. Value 2 picks the first variant, and every other value, 3 included,
    /// picks the second.
    /// </summary>
    public RecordBase CreateVersionedRecord(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            if (buffer[offset + 0x04] == 2)
            {
                return new ArcChunk(buffer, offset, textResolver);
            }

            if (buffer[offset + 0x04] == 3)
            {
                return new ElementNameRecord(buffer, offset, textResolver);
            }

            return new ElementNameRecord(buffer, offset, textResolver);
        }

        // The length test checks the whole buffer, not the bytes after offset, before reading
        // offset+6.
        if (buffer.Length > 12 && buffer[offset + 6] == 2)
        {
            return new bta(buffer, offset, textResolver);
        }

        if (buffer.Length > 12 && buffer[offset + 6] == 3)
        {
            return new SectionNameRecord(buffer, offset, textResolver);
        }

        return new SectionNameRecord(buffer, offset, textResolver);
    }

    /// <summary>
    /// Builds type 3. Like the other tag builders below, it picks the older-family class for
    /// formats up to 5 and the newer class otherwise, passing along the buffer, offset and shared
    /// resolver.
    /// </summary>
    public RecordBase CreateCountedRecord(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new ShapeRowRecord(buffer, offset, textResolver);
        }

        return new ShapeDataEntry(buffer, offset, textResolver);
    }

    /// <summary>
    /// Unlike CreateTypedRecord, this passes rowIndex through without subtracting one.
    /// </summary>
    public RecordBase CreateRecordTag3Indexed(int position, int rowIndex)
    {
        return new ShapeDataEntry(3, position, rowIndex, textResolver);
    }

    public RecordBase CreateRecordTag4(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new NamedRecord13(buffer, offset, textResolver);
        }

        return new DrawingRecord(buffer, offset, textResolver);
    }

    /// <summary>
    /// Like the type 3 variant, this passes rowIndex through unchanged.
    /// </summary>
    public RecordBase CreateRecordTag4Indexed(int position, int rowIndex)
    {
        return new DrawingRecord(4, position, rowIndex, textResolver);
    }

    public RecordBase CreateRecordTag5(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new cja(buffer, offset, textResolver);
        }

        return new SymbolReference(buffer, offset, textResolver);
    }

    public RecordBase CreateRecordTag6(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new to(buffer, offset, textResolver);
        }

        return new ShapeEntry(buffer, offset, textResolver);
    }

    /// <summary>
    /// Uses the given shape, or the context's current shape when none is given. A shape whose first
    /// connection has a non-empty name gets the named variant. A null shape, a shape with no
    /// connections, or an empty first name gets the other variant.
    /// </summary>
    public RecordBase CreateShapeRecord(byte[] buffer, int offset, Shape shape)
    {
        Shape current;
        if (format <= 5)
        {
            current = (shape == null) ? context.GetShape() : shape;
            if (current != null && current.Connections != null && current.Connections.Count > 0 && current.Connections[0].Name != string.Empty)
            {
                return new NamedRecord3(buffer, offset, textResolver);
            }

            return new IndexedEntryRecord(buffer, offset, textResolver);
        }
        else
        {
            Shape target = (shape == null) ? context.GetShape() : shape;
            if (target != null && target.Connections != null && target.Connections.Count > 0 && target.Connections[0].Name != string.Empty)
            {
                return new NamedChunk(buffer, offset, textResolver);
            }

            return new ShapeNumberingField(buffer, offset, textResolver);
        }
    }

    public RecordBase CreateRecordTag8(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new NamedBlockReader(buffer, offset, textResolver);
        }

        return new NamedRecord11(buffer, offset, textResolver);
    }

    public RecordBase CreateRecordTag9(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new afz(buffer, offset, textResolver);
        }

        return new ControlMapper(buffer, offset, textResolver);
    }

    /// <summary>
    /// Builds type 240; its newer class is also the one CreateTypedRecord builds from a string
    /// index.
    /// </summary>
    public RecordBase CreateRecordTag240(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new ate(buffer, offset, textResolver);
        }

        return new jg(buffer, offset, textResolver);
    }

    public RecordBase CreateRecordTag241(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new BinaryChunk(buffer, offset, textResolver);
        }

        return new NamedChunk2(buffer, offset, textResolver);
    }

    /// <summary>
    /// Builds type 242; CreateTypedRecord builds the same newer class from a string index.
    /// </summary>
    public RecordBase CreateRecordTag242(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new UserSectionWriter(buffer, offset, textResolver);
        }

        return new UserSectionRecord(buffer, offset, textResolver);
    }

    public RecordBase CreateRecordTag243(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new NamedRecord7(buffer, offset, textResolver);
        }

        return new mu(buffer, offset, textResolver);
    }

    public RecordBase CreateRecordTag244(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new LabelRecord4(buffer, offset, textResolver);
        }

        return new ResourceRecord(buffer, offset, textResolver);
    }

    /// <summary>
    /// Builds type 245; its newer class is the row-indexed one in CreateTypedRecord.
    /// </summary>
    public RecordBase CreateRecordTag245(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new ByteBlobResource(buffer, offset, textResolver);
        }

        return new RecordEntry2(buffer, offset, textResolver);
    }

    public RecordBase CreateRecordTag246(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new bga(buffer, offset, textResolver);
        }

        return new BinaryRecord6(buffer, offset, textResolver);
    }

    /// <summary>
    /// Builds type 247, the last fixed id; formats above 5 give the string list entry that
    /// CreateTypedRecord also builds from a string index.
    /// </summary>
    public RecordBase CreateRecordTag247(byte[] buffer, int offset)
    {
        if (format <= 5)
        {
            return new PictureRecord(buffer, offset, textResolver);
        }

        return new StringListEntry(buffer, offset, textResolver);
    }
}
