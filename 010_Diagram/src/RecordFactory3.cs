/*
 * On construction, adds twenty name-to-code pairs to the inherited code table. Also offers twenty
 * numbered pairs of static factories. Each CreateRecordN picks a record class by format version:
 * version 5 or below gets one class, any higher version gets another. CreateDefaultRecordN always
 * builds that higher-version class with no arguments. For N = 13, 14, 16, 18, 19 and 20, version 5
 * or below yields null, so callers must handle null.
 */
using Aspose.Diagram;

sealed class RecordFactory3 : EncodingTable
{
    /// <summary>
    /// The id goes straight to the base; the twenty entries are then added in the order listed.
    /// </summary>
    public RecordFactory3(int id) : base(id)
    {
        GetCodeTable().Add(StringTable.GetString2(-231418449), 1073742064);
        GetCodeTable().Add(StringTable.GetString2(-231421317), 1073742059);
        GetCodeTable().Add(StringTable.GetString2(-231421375), 1073742058);
        GetCodeTable().Add(StringTable.GetString2(-231421759), 1073742073);
        GetCodeTable().Add(StringTable.GetString2(-231422131), 1073742070);
        GetCodeTable().Add(StringTable.GetString2(-231422118), 1073742071);
        GetCodeTable().Add(StringTable.GetString2(-231434052), 1073742066);
        GetCodeTable().Add(StringTable.GetString2(-231465554), 1073742075);
        GetCodeTable().Add(StringTable.GetString2(-231465544), 1073742077);
        GetCodeTable().Add(StringTable.GetString2(-231465549), 1073742068);
        GetCodeTable().Add(StringTable.GetString2(-231465575), 1073742069);
        GetCodeTable().Add(StringTable.GetString2(-231465879), 1073742065);
        GetCodeTable().Add(StringTable.GetString2(-231465870), 1073742062);
        GetCodeTable().Add(StringTable.GetString2(-231465917), 1073742091);
        GetCodeTable().Add(StringTable.GetString2(-231465939), 1073742063);
        GetCodeTable().Add(StringTable.GetString2(-231465926), 1073742090);
        GetCodeTable().Add(StringTable.GetString2(-231465979), 1073742057);
        GetCodeTable().Add(StringTable.GetString2(-231465964), 1073742092);
        GetCodeTable().Add(StringTable.GetString2(-231465750), 1073742095);
        GetCodeTable().Add(StringTable.GetString2(-231465735), 1073742096);
    }
    /// <summary>
    /// Version 5 is the last that maps to EntryRecord. For example, version 5 gives EntryRecord and
    /// version 6 gives mp, each built from data at offset.
    /// </summary>
    public static RecordBase CreateRecord1(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new EntryRecord(data, offset);
        }
        return new mp(data, offset);
    }
    /// <summary>
    /// Matches the version-above-5 branch of CreateRecord1, with no input data.
    /// </summary>
    public static RecordBase CreateDefaultRecord1()
    {
        return new mp();
    }
    /// <summary>
    /// Version 5 or below gives DataTableHeader; above 5, ShapeHeader. Both are built from data at
    /// offset.
    /// </summary>
    public static RecordBase CreateRecord2(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new DataTableHeader(data, offset);
        }
        return new ShapeHeader(data, offset);
    }
    public static RecordBase CreateDefaultRecord2()
    {
        return new ShapeHeader();
    }
    public static RecordBase CreateRecord3(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new SectionRecord5(data, offset);
        }
        return new MarkerRecord4(data, offset);
    }
    public static RecordBase CreateDefaultRecord3()
    {
        return new MarkerRecord4();
    }
    /// <summary>
    /// Same split at version 5: DeviceStatusRecord for 5 or below, TaggedRecord3 above.
    /// </summary>
    public static RecordBase CreateRecord4(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new DeviceStatusRecord(data, offset);
        }
        return new TaggedRecord3(data, offset);
    }
    public static RecordBase CreateDefaultRecord4()
    {
        return new TaggedRecord3();
    }
    public static RecordBase CreateRecord5(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new PackedByteRecord(data, offset);
        }
        return new NamedRecord9(data, offset);
    }
    public static RecordBase CreateDefaultRecord5()
    {
        return new NamedRecord9();
    }
    public static RecordBase CreateRecord6(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new PayloadRecord(data, offset);
        }
        return new TaggedBlock(data, offset);
    }
    public static RecordBase CreateDefaultRecord6()
    {
        return new TaggedBlock();
    }
    /// <summary>
    /// Neither branch reads data or offset: version 4 gives an empty StyleRecord3, version 6 an
    /// empty TypeThreeRecord.
    /// </summary>
    public static RecordBase CreateRecord7(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new StyleRecord3();
        }
        return new TypeThreeRecord();
    }
    public static RecordBase CreateDefaultRecord7()
    {
        return new TypeThreeRecord();
    }
    public static RecordBase CreateRecord8(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new TypeIdRecord(data, offset);
        }
        return new MarkerRecord7(data, offset);
    }
    public static RecordBase CreateDefaultRecord8()
    {
        return new MarkerRecord7();
    }
    /// <summary>
    /// Version 5 or below gives SignatureRecord; above 5, FillRecord2.
    /// </summary>
    public static RecordBase CreateRecord9(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new SignatureRecord(data, offset);
        }
        return new FillRecord2(data, offset);
    }
    public static RecordBase CreateDefaultRecord9()
    {
        return new FillRecord2();
    }
    public static RecordBase CreateRecord10(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new BraceRecord(data, offset);
        }
        return new EmbeddedFontData(data, offset);
    }
    public static RecordBase CreateDefaultRecord10()
    {
        return new EmbeddedFontData();
    }
    public static RecordBase CreateRecord11(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new MarkerRecord6(data, offset);
        }
        return new cqu(data, offset);
    }
    public static RecordBase CreateDefaultRecord11()
    {
        return new cqu();
    }
    /// <summary>
    /// Like CreateRecord7, both branches here ignore data and offset and build empty records.
    /// </summary>
    public static RecordBase CreateRecord12(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new ConnectionTypeDescriptor();
        }
        return new FixedRecord5();
    }
    public static RecordBase CreateDefaultRecord12()
    {
        return new FixedRecord5();
    }
    /// <summary>
    /// No record class exists for version 5 or below. Version 3 returns null, while version 6
    /// returns a ByteBlockRecord read at offset.
    /// </summary>
    public static RecordBase CreateRecord13(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return null;
        }
        return new ByteBlockRecord(data, offset);
    }
    public static RecordBase CreateDefaultRecord13()
    {
        return new ByteBlockRecord();
    }
    /// <summary>
    /// Even above version 5 the data is not read; a fresh ForeignSectionDescriptor is returned.
    /// </summary>
    public static RecordBase CreateRecord14(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return null;
        }
        return new ForeignSectionDescriptor();
    }
    public static RecordBase CreateDefaultRecord14()
    {
        return new ForeignSectionDescriptor();
    }
    /// <summary>
    /// Version 5 or below gives ExtensionRecord; above 5, aof. Both are built from data at offset.
    /// </summary>
    public static RecordBase CreateRecord15(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new ExtensionRecord(data, offset);
        }
        return new aof(data, offset);
    }
    public static RecordBase CreateDefaultRecord15()
    {
        return new aof();
    }
    /// <summary>
    /// Null for version 5 or below; otherwise an empty ValuePropertyDefinition that ignores data
    /// and offset.
    /// </summary>
    public static RecordBase CreateRecord16(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return null;
        }
        return new ValuePropertyDefinition();
    }
    public static RecordBase CreateDefaultRecord16()
    {
        return new ValuePropertyDefinition();
    }
    /// <summary>
    /// Version 5 or below gives FixedRecord4; above 5, zy. Both are built from data at offset.
    /// </summary>
    public static RecordBase CreateRecord17(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return new FixedRecord4(data, offset);
        }
        return new zy(data, offset);
    }
    public static RecordBase CreateDefaultRecord17()
    {
        return new zy();
    }
    /// <summary>
    /// Null for version 5 or below; otherwise an empty FixedRecord that ignores the input.
    /// </summary>
    public static RecordBase CreateRecord18(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return null;
        }
        return new FixedRecord();
    }
    public static RecordBase CreateDefaultRecord18()
    {
        return new FixedRecord();
    }
    /// <summary>
    /// Null for version 5 or below; otherwise a RecordBlock read from data at offset.
    /// </summary>
    public static RecordBase CreateRecord19(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return null;
        }
        return new RecordBlock(data, offset);
    }
    public static RecordBase CreateDefaultRecord19()
    {
        return new RecordBlock();
    }
    /// <summary>
    /// Null for version 5 or below; otherwise an empty DefaultTypeCode.
    /// </summary>
    public static RecordBase CreateRecord20(byte[] data, int offset, int version)
    {
        if (version <= 5)
        {
            return null;
        }
        return new DefaultTypeCode();
    }
    public static RecordBase CreateDefaultRecord20()
    {
        return new DefaultTypeCode();
    }
}
