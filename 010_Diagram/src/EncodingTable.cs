/// <summary>
/// Builds a version-dependent table of thirteen name-to-code pairs and offers static factories that
/// pick a record type by version. For version 5 or lower, the constructor loads the legacy codes
/// and each CreateVersioned method returns its legacy type. For later versions, both use the
/// current set. Each CreateLatest method returns the same type as the current branch of its
/// versioned counterpart, built without input bytes.
/// </summary>
internal class EncodingTable : PacketDispatcher {
    public EncodingTable(int version) : base(version) {
        // The constructor fills exactly one of the two code sets, so version 5 gets only the
        // legacy codes and version 6 only the current ones.
        if (version <= 5) {
            this.FillLegacyCodes();
            return;
        }

        this.FillCurrentCodes();
    }

    /// <summary>
    /// FillCurrentCodes uses the same thirteen names in the same order, each with its own code.
    /// </summary>
    private void FillLegacyCodes() {
        GetCodeTable().Add(StringTable.GetString2(-231418474), 16615);
        GetCodeTable().Add(StringTable.GetString2(-231421051), 16610);
        GetCodeTable().Add(StringTable.GetString2(-231421824), 16612);
        GetCodeTable().Add(StringTable.GetString2(-231450872), 16614);
        GetCodeTable().Add(StringTable.GetString2(-231465684), 16609);
        GetCodeTable().Add(StringTable.GetString2(-231465694), 16607);
        GetCodeTable().Add(StringTable.GetString2(-231465680), 16621);
        GetCodeTable().Add(StringTable.GetString2(-231465721), 16620);
        GetCodeTable().Add(StringTable.GetString2(-231465707), 16608);
        GetCodeTable().Add(StringTable.GetString2(-231465493), 16611);
        GetCodeTable().Add(StringTable.GetString2(-231465484), 16613);
        GetCodeTable().Add(StringTable.GetString2(-231465529), 16603);
        GetCodeTable().Add(StringTable.GetString2(-231465509), 16606);
    }

    /// <summary>
    /// Each current code keeps its legacy code's offset on a different base: 16615 is 16384 plus
    /// 231, and 1073742055 is 1073741824 plus 231. The other pairs keep their offsets the same way.
    /// </summary>
    private void FillCurrentCodes() {
        GetCodeTable().Add(StringTable.GetString2(-231418474), 1073742055);
        GetCodeTable().Add(StringTable.GetString2(-231421051), 1073742050);
        GetCodeTable().Add(StringTable.GetString2(-231421824), 1073742052);
        GetCodeTable().Add(StringTable.GetString2(-231450872), 1073742054);
        GetCodeTable().Add(StringTable.GetString2(-231465684), 1073742049);
        GetCodeTable().Add(StringTable.GetString2(-231465694), 1073742047);
        GetCodeTable().Add(StringTable.GetString2(-231465680), 1073742061);
        GetCodeTable().Add(StringTable.GetString2(-231465721), 1073742060);
        GetCodeTable().Add(StringTable.GetString2(-231465707), 1073742048);
        GetCodeTable().Add(StringTable.GetString2(-231465493), 1073742051);
        GetCodeTable().Add(StringTable.GetString2(-231465484), 1073742053);
        GetCodeTable().Add(StringTable.GetString2(-231465529), 1073742043);
        GetCodeTable().Add(StringTable.GetString2(-231465509), 1073742046);
    }

    /// <summary>
    /// Only this factory and CreateVersionedPath pass data and offset to the constructors they
    /// call; the other versioned factories accept the bytes but build their records empty.
    /// </summary>
    public static RecordBase CreateVersionedRecord(byte[] data, int offset, int version) {
        if (version <= 5) {
            // Version 5 is the last legacy version, and versions 6 and above take ThemeSchemeData.
            return new LegacyRecordReader(data, offset);
        }

        return new ThemeSchemeData(data, offset);
    }

    /// <summary>
    /// Returns the current-format record with no input bytes, for building a new record rather than
    /// parsing one.
    /// </summary>
    public static RecordBase CreateLatestRecord() {
        return new ThemeSchemeData();
    }

    /// <summary>
    /// Both branches ignore data and offset.
    /// </summary>
    public static RecordBase CreateVersionedShape(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new TextFieldRecord();
        }

        return new PageSetupEntry();
    }

    public static RecordBase CreateLatestShape() {
        return new PageSetupEntry();
    }

    public static RecordBase CreateVersionedText(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new OneSectionDescriptor();
        }

        return new CurrentTextReader();
    }

    public static RecordBase CreateLatestText() {
        return new CurrentTextReader();
    }

    /// <summary>
    /// Both branches parse from data at offset, while CreateLatestPath builds an empty current
    /// reader.
    /// </summary>
    public static RecordBase CreateVersionedPath(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new NineKindRecord(data, offset);
        }

        return new CurrentPathReader(data, offset);
    }

    public static RecordBase CreateLatestPath() {
        return new CurrentPathReader();
    }

    public static RecordBase CreateVersionedStyle(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new SymbolFontSpec();
        }

        return new ExtendedRecord();
    }

    public static RecordBase CreateLatestStyle() {
        return new ExtendedRecord();
    }

    public static RecordBase CreateVersionedColor(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new LegacyColorReader();
        }

        return new StyleSectionDefault();
    }

    public static RecordBase CreateLatestColor() {
        return new StyleSectionDefault();
    }

    public static RecordBase CreateVersionedFont(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new FixedTypeDescriptor();
        }

        return new TextBlockRecord2();
    }

    public static RecordBase CreateLatestFont() {
        return new TextBlockRecord2();
    }

    public static RecordBase CreateVersionedLine(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new BinaryBlock();
        }

        return new FontTableEntry();
    }

    public static RecordBase CreateLatestLine() {
        return new FontTableEntry();
    }

    public static RecordBase CreateVersionedFill(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new CustomRecord();
        }

        return new NumericTag();
    }

    public static RecordBase CreateLatestFill() {
        return new NumericTag();
    }

    public static RecordBase CreateVersionedGeom(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new StyleRecordOne();
        }

        return new DefaultStyleRecord();
    }

    public static RecordBase CreateLatestGeom() {
        return new DefaultStyleRecord();
    }

    /// <summary>
    /// This uses the same version test as the other factories, so every version from 0 to 5 counts
    /// as legacy.
    /// </summary>
    public static RecordBase CreateVersionedTheme(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new LegacyThemeReader();
        }

        return new SizedRecord2();
    }

    public static RecordBase CreateLatestTheme() {
        return new SizedRecord2();
    }

    public static RecordBase CreateVersionedPage(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new RecordTypeTwo();
        }

        return new ObjectRecord();
    }

    public static RecordBase CreateLatestPage() {
        return new ObjectRecord();
    }

    /// <summary>
    /// Layer records follow the same pattern: ListRecord for version 5 or lower and
    /// CurrentLayerReader otherwise, and neither reads the data.
    /// </summary>
    public static RecordBase CreateVersionedLayer(byte[] data, int offset, int version) {
        if (version <= 5) {
            return new ListRecord();
        }

        return new CurrentLayerReader();
    }

    public static RecordBase CreateLatestLayer() {
        return new CurrentLayerReader();
    }
}
