/// <summary>
/// Reads a fixed-layout record in one pass through the shared BinaryReader2. It reads seven values
/// with ReadShort and ReadInt, two with ReadInt16, skips five shorts, and then reads XMax and an
/// unsigned 16-bit DataSize. Fields must be read in exactly this order to stay aligned with the
/// stored layout. ToString adds only some of the fields to the base text.
/// </summary>
internal sealed class FontHeader : TimestampedRecord {
    public short Version;

    public short Revision;

    public short Format;

    public int Checksum;

    public short Ascender;

    public short Descender;

    public short LineGap;

    public short XMin;

    public short YMin;

    public short XMax;

    public int DataSize;

    public override string GetTag() {
        return StringDecoder2.GetString(1580594608);
    }

    public override void Perform() {
        ResetValues();
        Version = BinaryReader2.ReadShort();
        Revision = BinaryReader2.ReadShort();
        Format = BinaryReader2.ReadShort();
        Checksum = BinaryReader2.ReadInt();
        Ascender = BinaryReader2.ReadShort();
        Descender = BinaryReader2.ReadShort();
        LineGap = BinaryReader2.ReadShort();
        XMin = BinaryReader2.ReadInt16();
        YMin = BinaryReader2.ReadInt16();
        // These five skipped shorts sit between YMin and XMax, so removing the loop would shift
        // XMax and DataSize onto the wrong bytes.
        for (int index = 0; index < 5; index++) {
            BinaryReader2.SkipShort();
        }
        XMax = BinaryReader2.ReadInt16();
        DataSize = BinaryReader2.ReadUInt16();
    }

    public override string ToString() {
        string text = base.ToString();
        // Only Version, Revision, Format, Checksum, XMax and DataSize are printed; Ascender,
        // Descender, LineGap, XMin and YMin are left out.
        text = text + StringDecoder2.GetString(1580210968) + Version.ToString() + StringDecoder2.GetString(1580210990) + Revision.ToString() + StringDecoder2.GetString(1580211005) + Format.ToString() + StringDecoder2.GetString(1580211149) + Checksum.ToString();
        text = text + StringDecoder2.GetString(1580211166) + XMax.ToString() + StringDecoder2.GetString(1580211171) + DataSize.ToString();
        return text;
    }
}
