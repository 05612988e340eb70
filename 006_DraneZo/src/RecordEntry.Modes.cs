/*
 * Holds two small mode values for a record. They are serialised together into one byte.
 */
using System.IO;

internal sealed partial class RecordEntry : RecordBase
{
    private PrimaryMode primaryMode;
    private SecondaryMode secondaryMode;

    public PrimaryMode GetPrimaryMode()
    {
        return primaryMode;
    }

    public void SetPrimaryMode(PrimaryMode value)
    {
        primaryMode = value;
    }

    public SecondaryMode GetSecondaryMode()
    {
        return secondaryMode;
    }

    public void SetSecondaryMode(SecondaryMode value)
    {
        secondaryMode = value;
    }

    /// <summary>
    /// Bits 0–2 hold the primary mode and bits 3–5 hold the secondary mode; bits 6–7 are ignored.
    /// For example, the byte 21 gives 21 &amp; 7 = 5 and (21 &gt;&gt; 3) &amp; 7 = 2.
    /// </summary>
    protected override void ReadState(BinaryReader r)
    {
        byte b = r.ReadByte();
        primaryMode = (PrimaryMode)(b & 7);
        secondaryMode = (SecondaryMode)(b >> 3 & 7);
    }

    protected override void WriteState(BinaryWriter w)
    {
        // Each mode must lie within 0–7 to round-trip. Primary 5 with secondary 2 gives 5 | 16 =
        // 21.
        byte b = (byte)((byte)primaryMode | (byte)secondaryMode << 3);
        w.Write(b);
    }
}
