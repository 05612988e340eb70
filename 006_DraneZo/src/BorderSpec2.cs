/*
 * Holds a record of two byte-sized numbers, an extension setting, a 5-bit category and two flags,
 * which travels through a binary stream as one packed 32-bit integer and can be turned into a
 * PacketHeader. Reading goes through Unpack and writing rebuilds the same layout in WriteContent,
 * so the two must keep the same bit positions.
 */
using System.IO;

internal sealed class BorderSpec2 : BinaryRecord10
{
    private short low;
    private short high;
    private byte category;
    private bool flagged;
    private bool hidden;
    private ModeSetting2 extension = new ModeSetting2();
    internal BorderSpec2()
    {
    }
    internal BorderSpec2(short low, short high, short extensionValue, byte category, bool flagged, bool hidden)
    {
        this.low = low;
        this.high = high;
        // The cast keeps only the low 8 bits, the same width the packed form gives the extension.
        extension.SetValue((byte)extensionValue);
        this.category = category;
        this.flagged = flagged;
        this.hidden = hidden;
    }
    internal BorderSpec2(int packed)
    {
        Unpack(packed);
    }

    internal short GetLow()
    {
        return low;
    }
    internal void SetLow(short value)
    {
        low = value;
    }
    internal short GetHigh()
    {
        return high;
    }
    internal void SetHigh(short value)
    {
        high = value;
    }
    internal ModeSetting2 GetExtension()
    {
        return extension;
    }
    internal void SetExtension(ModeSetting2 value)
    {
        extension = value;
    }
    internal byte GetCategory()
    {
        return category;
    }
    internal void SetCategory(byte value)
    {
        category = value;
    }
    internal bool GetFlagged()
    {
        return flagged;
    }
    internal void SetFlagged(bool value)
    {
        flagged = value;
    }
    internal bool GetHidden()
    {
        return hidden;
    }
    internal void SetHidden(bool value)
    {
        hidden = value;
    }
    /// <summary>
    /// Bit layout: 0–7 low, 8–15 high, 16–23 extension, 24–28 category, 29 flagged, 30 hidden; bit
    /// 31 is not read.
    /// </summary>
    private void Unpack(int packed)
    {
        SetLow((short)(packed & 255));
        SetHigh((short)(packed >> 8 & 255));
        GetExtension().SetValue((byte)(packed >> 16));
        SetCategory((byte)(packed >> 24 & 31));
        SetFlagged((packed >> 29 & 1) == 1);
        SetHidden((packed >> 30 & 1) == 1);
    }
    internal PacketHeader ToPackedData()
    {
        PacketHeader header = new PacketHeader();
        header.SetLength(GetLow());
        // The high value is reinterpreted as a HeaderKind number.
        header.SetKind((PacketHeader.HeaderKind)GetHigh());
        header.SetCode(GetCategory());
        header.SetIsCompressed(GetFlagged());
        header.SetIsEncrypted(GetHidden());
        header.SetBody(GetExtension().BuildFlags());
        return header;
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        Unpack(reader.ReadInt32());
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        // Inverse of Unpack; for example low 5, high 2, extension 0, category 3 and flagged set
        // gives 5 | 512 | 50331648 | 536870912 = 587203077. The two constants are bits 29 and 30.
        int packed = GetLow() | GetHigh() << 8 | GetExtension().GetValue() << 16 | GetCategory() << 24 | (GetFlagged() ? 536870912 : 0) | (GetHidden() ? 1073741824 : 0);
        writer.Write(packed);
    }
}
