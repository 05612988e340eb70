/*
 * Models a four-byte record: width, height, offset and a packed byte. In the packed byte the high
 * nibble is kept as flags and bit 0x08 is the enabled bit. WriteContent emits the fields in the
 * same order ReadContent consumes them.
 */
using System.IO;

internal sealed class SpriteHeader : BinaryRecord10
{
    short offset;

    bool enabled;

    short height;

    short width;

    byte flags;

    /// <summary>
    /// Flags are not set here, so they start at zero.
    /// </summary>
    internal SpriteHeader(short widthValue, short heightValue, short offsetValue, bool enabledValue)
    {
        width = widthValue;
        offset = offsetValue;
        height = heightValue;
        enabled = enabledValue;
    }

    #region parameters

    internal short GetOffset()
    {
        return offset;
    }

    internal void SetOffset(short value)
    {
        offset = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal short GetHeight()
    {
        return height;
    }

    internal void SetHeight(short value)
    {
        height = value;
    }

    internal short GetWidth()
    {
        return width;
    }

    internal void SetWidth(short value)
    {
        width = value;
    }

    public byte GetFlags()
    {
        return flags;
    }

    public void SetFlags(byte value)
    {
        flags = value;
    }
    #endregion

    #region BodyCode

    protected override void ReadContent(BinaryReader reader)
    {

        // Each field is a single unsigned byte, so values read fall in 0 to 255.
        SetWidth(BinaryHelper.ReadUInt8(reader));
        SetHeight(BinaryHelper.ReadUInt8(reader));
        SetOffset(BinaryHelper.ReadUInt8(reader));
        var temp = BinaryHelper.ReadUInt8(reader);
        // Example: 0xAB gives flags 0xA0 and enabled true; the low bits 0x03 are dropped.
        SetFlags((byte)(temp & 0xf0));
        SetEnabled((temp & 0x08) == 0x08);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        BinaryHelper.WriteByte(writer, GetWidth());
        BinaryHelper.WriteByte(writer, GetHeight());
        BinaryHelper.WriteByte(writer, GetOffset());
        // Inverse of the read: flags 0xA0 with enabled true writes 0xA8.
        BinaryHelper.WriteByte(writer, (byte)(GetFlags() | (IsEnabled() ? 0x08 : 0x00)));
    }
    #endregion
}
