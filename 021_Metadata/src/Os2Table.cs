/*
 * Holds the fixed fields of an OpenType OS/2 table taken from a binary reader. WriteSignature
 * reads those fields in their table order and stores each one through a private setter, so the
 * values change only by reading; the public getters then expose them. The reported signature is
 * looked up in the shared string table.
 */
using icm = GalnoRas.Metadata.Formats.Font;

internal sealed class Os2Table : RecordWriterBase {
    /// <summary>
    /// Table version, read first. Nothing that follows is skipped or added according to its value.
    /// </summary>
    private ushort version;

    public ushort GetVersion() {
        return version;
    }

    private void SetVersion(ushort value) {
        version = value;
    }

    /// <summary>
    /// Average advance width of the font's glyphs, a signed value in font units.
    /// </summary>
    private short avgCharWidth;

    public short GetAvgCharWidth() {
        return avgCharWidth;
    }

    private void SetAvgCharWidth(short value) {
        avgCharWidth = value;
    }

    /// <summary>
    /// Weight, width and licensing values are raw 16-bit numbers cast to enums, so numbers with no
    /// named member are stored unchanged.
    /// </summary>
    private icm.OpenTypeWeight weightClass;

    public icm.OpenTypeWeight GetWeightClass() {
        return weightClass;
    }

    private void SetWeightClass(icm.OpenTypeWeight value) {
        weightClass = value;
    }

    private icm.OpenTypeWidth widthClass;

    public icm.OpenTypeWidth GetWidthClass() {
        return widthClass;
    }

    private void SetWidthClass(icm.OpenTypeWidth value) {
        widthClass = value;
    }

    private icm.OpenTypeLicensingRights licensingRights;

    public icm.OpenTypeLicensingRights GetLicensingRights() {
        return licensingRights;
    }

    private void SetLicensingRights(icm.OpenTypeLicensingRights value) {
        licensingRights = value;
    }

    /// <summary>
    /// The eight subscript and superscript values are signed font-unit sizes and offsets. Each
    /// group is read in the order size X, size Y, offset X, offset Y.
    /// </summary>
    private short subscriptXSize;

    public short GetSubscriptXSize() {
        return subscriptXSize;
    }

    private void SetSubscriptXSize(short value) {
        subscriptXSize = value;
    }

    private short subscriptYSize;

    public short GetSubscriptYSize() {
        return subscriptYSize;
    }

    private void SetSubscriptYSize(short value) {
        subscriptYSize = value;
    }

    private short subscriptXOffset;

    public short GetSubscriptXOffset() {
        return subscriptXOffset;
    }

    private void SetSubscriptXOffset(short value) {
        subscriptXOffset = value;
    }

    private short subscriptYOffset;

    public short GetSubscriptYOffset() {
        return subscriptYOffset;
    }

    private void SetSubscriptYOffset(short value) {
        subscriptYOffset = value;
    }

    private short superscriptXSize;

    public short GetSuperscriptXSize() {
        return superscriptXSize;
    }

    private void SetSuperscriptXSize(short value) {
        superscriptXSize = value;
    }

    private short superscriptYSize;

    public short GetSuperscriptYSize() {
        return superscriptYSize;
    }

    private void SetSuperscriptYSize(short value) {
        superscriptYSize = value;
    }

    private short superscriptXOffset;

    public short GetSuperscriptXOffset() {
        return superscriptXOffset;
    }

    private void SetSuperscriptXOffset(short value) {
        superscriptXOffset = value;
    }

    private short superscriptYOffset;

    public short GetSuperscriptYOffset() {
        return superscriptYOffset;
    }

    private void SetSuperscriptYOffset(short value) {
        superscriptYOffset = value;
    }

    /// <summary>
    /// Strikeout thickness and its position relative to the baseline, both in font units.
    /// </summary>
    private short strikeoutSize;

    public short GetStrikeoutSize() {
        return strikeoutSize;
    }

    private void SetStrikeoutSize(short value) {
        strikeoutSize = value;
    }

    private short strikeoutPosition;

    public short GetStrikeoutPosition() {
        return strikeoutPosition;
    }

    private void SetStrikeoutPosition(short value) {
        strikeoutPosition = value;
    }

    /// <summary>
    /// In OpenType the high byte is the class and the low byte the subclass; both are kept together
    /// in this one value.
    /// </summary>
    private short familyClass;

    public short GetFamilyClass() {
        return familyClass;
    }

    private void SetFamilyClass(short value) {
        familyClass = value;
    }

    private byte panose;

    public byte GetPanose() {
        return panose;
    }

    private void SetPanose(byte value) {
        panose = value;
    }

    /// <summary>
    /// The four range words together form 128 coverage bits, each marking a Unicode block group,
    /// and are read first to fourth.
    /// </summary>
    private uint unicodeRange1;

    public uint GetUnicodeRange1() {
        return unicodeRange1;
    }

    private void SetUnicodeRange1(uint value) {
        unicodeRange1 = value;
    }

    private uint unicodeRange2;

    public uint GetUnicodeRange2() {
        return unicodeRange2;
    }

    private void SetUnicodeRange2(uint value) {
        unicodeRange2 = value;
    }

    private uint unicodeRange3;

    public uint GetUnicodeRange3() {
        return unicodeRange3;
    }

    private void SetUnicodeRange3(uint value) {
        unicodeRange3 = value;
    }

    private uint unicodeRange4;

    public uint GetUnicodeRange4() {
        return unicodeRange4;
    }

    private void SetUnicodeRange4(uint value) {
        unicodeRange4 = value;
    }

    /// <summary>
    /// Four-character vendor tag, stored as a single string.
    /// </summary>
    private string vendorId;

    public string GetVendorId() {
        return vendorId;
    }

    private void SetVendorId(string value) {
        vendorId = value;
    }

    /// <summary>
    /// Smallest and largest character codes the font maps; being 16-bit, both top out at 0xFFFF.
    /// </summary>
    private ushort firstCharIndex;

    public ushort GetFirstCharIndex() {
        return firstCharIndex;
    }

    private void SetFirstCharIndex(ushort value) {
        firstCharIndex = value;
    }

    private ushort lastCharIndex;

    public ushort GetLastCharIndex() {
        return lastCharIndex;
    }

    private void SetLastCharIndex(ushort value) {
        lastCharIndex = value;
    }

    /// <summary>
    /// Style selection bits from the table.
    /// </summary>
    private ushort selectionFlags;

    public ushort GetSelectionFlags() {
        return selectionFlags;
    }

    private void SetSelectionFlags(ushort value) {
        selectionFlags = value;
    }

    /// <summary>
    /// The tag comes from the shared string table under a fixed key.
    /// </summary>
    public override string Signature() {
        return StringTable.GetTagName(-510295317);
    }

    /// <summary>
    /// Reads 68 bytes when the vendor tag takes four. That is ten for version through licensing, 22
    /// for the eleven sizes, positions and family class, 10 for Panose, 16 for the ranges, 4 for
    /// the vendor tag and 6 for selection and the indexes. Later fields of the table are left
    /// unread.
    /// </summary>
    public override void WriteSignature(BinaryFieldReader reader) {
        this.SetVersion(reader.ReadUInt16());
        this.SetAvgCharWidth(reader.ReadInt16());
        this.SetWeightClass((icm::OpenTypeWeight)(reader.ReadUInt16()));
        this.SetWidthClass((icm::OpenTypeWidth)(reader.ReadUInt16()));
        this.SetLicensingRights((icm::OpenTypeLicensingRights)(reader.ReadUInt16()));
        this.SetSubscriptXSize(reader.ReadInt16());
        this.SetSubscriptYSize(reader.ReadInt16());
        this.SetSubscriptXOffset(reader.ReadInt16());
        this.SetSubscriptYOffset(reader.ReadInt16());
        this.SetSuperscriptXSize(reader.ReadInt16());
        this.SetSuperscriptYSize(reader.ReadInt16());
        this.SetSuperscriptXOffset(reader.ReadInt16());
        this.SetSuperscriptYOffset(reader.ReadInt16());
        this.SetStrikeoutSize(reader.ReadInt16());
        this.SetStrikeoutPosition(reader.ReadInt16());
        this.SetFamilyClass(reader.ReadInt16());
        this.SetPanose(reader.ReadByte());
        // Panose is ten bytes; only the first is kept and the other nine are skipped.
        for (int i = 1; i < 10; i++) { reader.ReadByte(); }
        this.SetUnicodeRange1(reader.ReadUInt32());
        this.SetUnicodeRange2(reader.ReadUInt32());
        this.SetUnicodeRange3(reader.ReadUInt32());
        this.SetUnicodeRange4(reader.ReadUInt32());
        this.SetVendorId(reader.ReadFourCc());
        // Selection precedes the first and last character indexes in the table, so it is read
        // before them even though it is declared after them.
        this.SetSelectionFlags(reader.ReadUInt16());
        this.SetFirstCharIndex(reader.ReadUInt16());
        this.SetLastCharIndex(reader.ReadUInt16());
    }
}
