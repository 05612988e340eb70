/// <summary>
/// Holds a font header record that is read field by field from a binary stream in a fixed order,
/// and writes the same fields back in that same order, so reading and then writing keeps the field
/// layout. Construction throws NotSupportedException unless the leading 32-bit version equals
/// 0x10000. Every later field is a 16-bit value, signed or unsigned as declared. The creation and
/// modification times are each kept as a high and a low 16-bit half, and the bounds as XMin, YMin,
/// XMax and YMax.
/// </summary>
internal sealed class FontHeaderTable : RecordWriter2 {
    internal uint Version;
    internal short FontRevisionMajor;
    internal short FontRevisionMinor;
    internal short ChecksumAdjustment;
    internal ushort MagicNumber;
    internal short Flags;
    internal short UnitsPerEm;
    internal short CreatedHigh;
    internal short CreatedLow;
    internal short ModifiedHigh;
    internal short ModifiedLow;
    internal short XMin;
    internal short YMin;
    internal short XMax;
    internal short YMax;
    internal short MacStyle;
    internal ushort LowestRecPpem;

    internal FontHeaderTable(BinaryStreamReader a)
    {
        Version = a.ReadUInt32();
        if (Version != 0x10000u)
            throw new System.NotSupportedException(StringDecoder2.GetString(1580365289));

        { FontRevisionMajor = a.ReadInt16(); }
        { FontRevisionMinor = a.ReadInt16(); }
        { ChecksumAdjustment = a.ReadInt16(); }
        { MagicNumber = a.ReadUInt16(); }
        { Flags = a.ReadInt16(); }
        { UnitsPerEm = a.ReadInt16(); }
        { CreatedHigh = a.ReadInt16(); }
        { CreatedLow = a.ReadInt16(); }
        { ModifiedHigh = a.ReadInt16(); }
        { ModifiedLow = a.ReadInt16(); }
        { XMin = a.ReadInt16(); }
        { YMin = a.ReadInt16(); }
        { XMax = a.ReadInt16(); }
        { YMax = a.ReadInt16(); }
        { MacStyle = a.ReadInt16(); }
        { LowestRecPpem = a.ReadUInt16(); }
    }

    internal override void Write(BinaryPrimitiveWriter a)
    {
        // This write order must match the constructor's read order; changing one without the other
        // breaks the round trip.
        a.WriteUInt32(Version);
        a.WriteInt16(FontRevisionMajor);
        a.WriteInt16(FontRevisionMinor);
        a.WriteInt16(ChecksumAdjustment);
        a.WriteInt16(MagicNumber);
        a.WriteInt16(Flags);
        a.WriteInt16(UnitsPerEm);
        a.WriteInt16(CreatedHigh);
        a.WriteInt16(CreatedLow);
        a.WriteInt16(ModifiedHigh);
        a.WriteInt16(ModifiedLow);
        a.WriteInt16(XMin);
        a.WriteInt16(YMin);
        a.WriteInt16(XMax);
        a.WriteInt16(YMax);
        a.WriteInt16(MacStyle);
        a.WriteInt16(LowestRecPpem);
    }
}
