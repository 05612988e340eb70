/*
 * Parses a big-endian font metrics table from a byte array into typed fields and lets callers edit
 * those fields afterwards. The constructor reads the fields strictly in layout order, lets the
 * version number decide how many trailing fields exist, and requires the bytes to end exactly
 * where reading stops. Each setter passes the field's byte offset and the new value to the
 * ContentWriter base, then updates the cached field. Getters and the underlying bytes therefore
 * agree only as long as every edit goes through these setters.
 */
using System;

/// <summary>
/// The base gets a four-character tag from FourCcCodes plus the raw bytes; every setter below hands
/// an offset into those same bytes to WriteUShort or Replace.
/// </summary>
sealed class Os2Table : ContentWriter
{
    ushort version;
    short avgCharWidth;
    ushort weightClass;
    ushort widthClass;
    ushort fsType;
    short subscriptXSize;
    short subscriptYSize;
    short subscriptXOffset;
    short subscriptYOffset;
    short superscriptXSize;
    short superscriptYSize;
    short superscriptXOffset;
    short superscriptYOffset;
    short strikeoutSize;
    short strikeoutPosition;
    short familyClass;
    /// <summary>
    /// Fixed at 10 bytes; only SetPanose replaces it, and only with another 10-element array.
    /// </summary>
    byte[] panose = new byte[10];
    uint unicodeRange1;
    uint unicodeRange2;
    uint unicodeRange3;
    uint unicodeRange4;
    /// <summary>
    /// Fixed at 4 bytes; only SetVendorId replaces it, and only with another 4-element array.
    /// </summary>
    byte[] vendorId = new byte[4];
    ushort selection;
    ushort firstCharIndex;
    ushort lastCharIndex;
    short typoAscender;
    short typoDescender;
    short typoLineGap;
    ushort winAscent;
    ushort winDescent;
    /// <summary>
    /// The constructor fills these only when the version is above 0, so a version 0 table leaves
    /// both at zero.
    /// </summary>
    uint codePageRange1;
    uint codePageRange2;
    /// <summary>
    /// This field and the next four are read only when the version is above 1; otherwise they stay
    /// zero.
    /// </summary>
    short xHeight;
    short capHeight;
    ushort defaultChar;
    ushort breakChar;
    ushort maxContext;
    public Os2Table(byte[] byteData) : base(FourCcCodes.LookupKey08, byteData)
    {
        // The reads start at byte 0, and their order defines the offsets hard-coded in the
        // setters, so reordering any read shifts every later offset.
        var reader = new BigEndianReader2(byteData);
        version = reader.ReadUInt16();
        avgCharWidth = reader.ReadInt16();
        weightClass = reader.ReadUInt16();
        widthClass = reader.ReadUInt16();
        fsType = reader.ReadUInt16();
        subscriptXSize = reader.ReadInt16();
        subscriptYSize = reader.ReadInt16();
        subscriptXOffset = reader.ReadInt16();
        subscriptYOffset = reader.ReadInt16();
        superscriptXSize = reader.ReadInt16();
        superscriptYSize = reader.ReadInt16();
        superscriptXOffset = reader.ReadInt16();
        superscriptYOffset = reader.ReadInt16();
        strikeoutSize = reader.ReadInt16();
        strikeoutPosition = reader.ReadInt16();
        familyClass = reader.ReadInt16();
        // The PANOSE bytes sit at offsets 32 to 41, straight after the 2-byte fields at 0 to 30.
        for (int i = 0; i < panose.Length; i++)
            panose[i] = reader.ReadByte();
        unicodeRange1 = reader.ReadUInt32();
        unicodeRange2 = reader.ReadUInt32();
        unicodeRange3 = reader.ReadUInt32();
        unicodeRange4 = reader.ReadUInt32();
        for (int i = 0; i < vendorId.Length; i++)
            vendorId[i] = reader.ReadByte();
        selection = reader.ReadUInt16();
        firstCharIndex = reader.ReadUInt16();
        lastCharIndex = reader.ReadUInt16();
        typoAscender = reader.ReadInt16();
        typoDescender = reader.ReadInt16();
        typoLineGap = reader.ReadInt16();
        winAscent = reader.ReadUInt16();
        winDescent = reader.ReadUInt16();
        // The version sets the expected length: version 0 ends at byte 78, version 1 adds 8 bytes
        // (86), and versions 2 to 4 add 10 more (96).
        if (GetVersion() > 0)
        {
            codePageRange1 = reader.ReadUInt32();
            codePageRange2 = reader.ReadUInt32();
            if (GetVersion() > 1)
            {
                xHeight = reader.ReadInt16();
                capHeight = reader.ReadInt16();
                defaultChar = reader.ReadUInt16();
                breakChar = reader.ReadUInt16();
                maxContext = reader.ReadUInt16();
                // Version 5 adds two more 16-bit fields, giving 100 bytes; they are read past here.
                if (GetVersion() > 4)
                {
                    reader.ReadUInt16();
                    reader.ReadUInt16();
                }
            }
        }
        // The check needs an exact match. For example, a version 1 table of 96 bytes stops reading
        // at 86 and throws, so trailing bytes are never tolerated.
        if (reader.GetPosition() != byteData.Length) throw new InvalidOperationException("HeadTable size mismatch!");
    }
    public ushort GetVersion() { return version; }
    /// <summary>
    /// This writes only the two bytes at offset 0. The data length stays as it is, so the fields
    /// that a different version implies are neither added nor removed.
    /// </summary>
    public void SetVersion(ushort value) { WriteUShort(0, value); version = value; }
    public short GetAvgCharWidth() { return avgCharWidth; }
    /// <summary>
    /// Signed 16-bit fields go through Replace and unsigned ones through WriteUShort. Each offset
    /// equals the reader position at which the constructor read that field.
    /// </summary>
    public void SetAvgCharWidth(short value) { Replace(2, value); avgCharWidth = value; }
    public ushort GetWeightClass() { return weightClass; }
    public void SetWeightClass(ushort value) { WriteUShort(4, value); weightClass = value; }
    public ushort GetWidthClass() { return widthClass; }
    public void SetWidthClass(ushort value) { WriteUShort(6, value); widthClass = value; }
    public ushort GetFsType() { return fsType; }
    public void SetFsType(ushort value) { WriteUShort(8, value); fsType = value; }
    public short GetSubscriptXSize() { return subscriptXSize; }
    public void SetSubscriptXSize(short value) { Replace(10, value); subscriptXSize = value; }
    public short GetSubscriptYSize() { return subscriptYSize; }
    public void SetSubscriptYSize(short value) { Replace(12, value); subscriptYSize = value; }
    public short GetSubscriptXOffset() { return subscriptXOffset; }
    public void SetSubscriptXOffset(short value) { Replace(14, value); subscriptXOffset = value; }
    public short GetSubscriptYOffset() { return subscriptYOffset; }
    public void SetSubscriptYOffset(short value) { Replace(16, value); subscriptYOffset = value; }
    public short GetSuperscriptXSize() { return superscriptXSize; }
    public void SetSuperscriptXSize(short value) { Replace(18, value); superscriptXSize = value; }
    public short GetSuperscriptYSize() { return superscriptYSize; }
    public void SetSuperscriptYSize(short value) { Replace(20, value); superscriptYSize = value; }
    public short GetSuperscriptXOffset() { return superscriptXOffset; }
    public void SetSuperscriptXOffset(short value) { Replace(22, value); superscriptXOffset = value; }
    public short GetSuperscriptYOffset() { return superscriptYOffset; }
    public void SetSuperscriptYOffset(short value) { Replace(24, value); superscriptYOffset = value; }
    public short GetStrikeoutSize() { return strikeoutSize; }
    public void SetStrikeoutSize(short value) { Replace(26, value); strikeoutSize = value; }
    public short GetStrikeoutPosition() { return strikeoutPosition; }
    public void SetStrikeoutPosition(short value) { Replace(28, value); strikeoutPosition = value; }
    public short GetFamilyClass() { return familyClass; }
    public void SetFamilyClass(short value) { Replace(30, value); familyClass = value; }
    public byte[] GetPanose() { return panose; }
    /// <summary>
    /// The length check keeps the 10 writes at offsets 32 to 41 inside the panose slot. The
    /// caller's array is then stored as the cached value without copying.
    /// </summary>
    public void SetPanose(byte[] value)
    {
        if (value == null) throw new ArgumentNullException("value");
        if (value.Length != 10) throw new ArgumentException("value");
        for (int i = 0; i < 10; i++) 
            Replace(32 + i, value[i]);
        panose = value;
    }
    public uint GetUnicodeRange1() { return unicodeRange1; }
    /// <summary>
    /// The four 32-bit range fields occupy offsets 42, 46, 50 and 54, four bytes apart.
    /// </summary>
    public void SetUnicodeRange1(uint value) { Replace(42, value); unicodeRange1 = value; }
    public uint GetUnicodeRange2() { return unicodeRange2; }
    public void SetUnicodeRange2(uint value) { Replace(46, value); unicodeRange2 = value; }
    public uint GetUnicodeRange3() { return unicodeRange3; }
    public void SetUnicodeRange3(uint value) { Replace(50, value); unicodeRange3 = value; }
    public uint GetUnicodeRange4() { return unicodeRange4; }
    public void SetUnicodeRange4(uint value) { Replace(54, value); unicodeRange4 = value; }
    public byte[] GetVendorId() { return vendorId; }
    /// <summary>
    /// The four vendor bytes go to offsets 58 to 61, one Replace per byte. As in SetPanose, the
    /// caller's array becomes the cached value.
    /// </summary>
    public void SetVendorId(byte[] value)
    {
        if (value == null) throw new ArgumentNullException("value");
        if (value.Length != 4) throw new ArgumentException("value");
        for (int i = 0; i < 4; i++) Replace(58 + i, value[i]);
        vendorId = value;
    }
    public ushort GetSelection() { return selection; }
    /// <summary>
    /// Offset 62 is the first field after the vendor bytes.
    /// </summary>
    public void SetSelection(ushort value) { WriteUShort(62, value); selection = value; }
    public ushort GetFirstCharIndex() { return firstCharIndex; }
    public void SetFirstCharIndex(ushort value) { WriteUShort(64, value); firstCharIndex = value; }
    public ushort GetLastCharIndex() { return lastCharIndex; }
    public void SetLastCharIndex(ushort value) { WriteUShort(66, value); lastCharIndex = value; }
    public short GetTypoAscender() { return typoAscender; }
    public void SetTypoAscender(short value) { Replace(68, value); typoAscender = value; }
    public short GetTypoDescender() { return typoDescender; }
    public void SetTypoDescender(short value) { Replace(70, value); typoDescender = value; }
    public short GetTypoLineGap() { return typoLineGap; }
    public void SetTypoLineGap(short value) { Replace(72, value); typoLineGap = value; }
    public ushort GetWinAscent() { return winAscent; }
    public void SetWinAscent(ushort value) { WriteUShort(74, value); winAscent = value; }
    public ushort GetWinDescent() { return winDescent; }
    public void SetWinDescent(ushort value) { WriteUShort(76, value); winDescent = value; }
    public uint GetCodePageRange1() { return codePageRange1; }
    /// <summary>
    /// Offsets 78 and 82 are read by the constructor only for version 1 and above.
    /// </summary>
    public void SetCodePageRange1(uint value) { Replace(78, value); codePageRange1 = value; }
    public uint GetCodePageRange2() { return codePageRange2; }
    public void SetCodePageRange2(uint value) { Replace(82, value); codePageRange2 = value; }
    public short GetXHeight() { return xHeight; }
    /// <summary>
    /// Offsets 86 to 95 hold the fields the constructor reads only for version 2 and above.
    /// </summary>
    public void SetXHeight(short value) { Replace(86, value); xHeight = value; }
    public short GetCapHeight() { return capHeight; }
    public void SetCapHeight(short value) { Replace(88, value); capHeight = value; }
    public ushort GetDefaultChar() { return defaultChar; }
    public void SetDefaultChar(ushort value) { WriteUShort(90, value); defaultChar = value; }
    public ushort GetBreakChar() { return breakChar; }
    public void SetBreakChar(ushort value) { WriteUShort(92, value); breakChar = value; }
    public ushort GetMaxContext() { return maxContext; }
    /// <summary>
    /// maxContext ends at byte 96; the two version 5 fields at 96 and 98 are skipped when read and
    /// have no accessors.
    /// </summary>
    public void SetMaxContext(ushort value) { WriteUShort(94, value); maxContext = value; }
}
