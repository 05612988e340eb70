/*
 * Holds one border setting as separate fields and converts it to and from a single 32-bit integer.
 * Unpack spreads an int across the fields and serves both the int constructor and ReadFrom, while
 * WriteTo packs the fields back and writes them as one Int32. ToRecord copies the same fields into
 * a new zaw, turning the shading part into a palette map.
 */
using System.IO;

internal sealed class BorderSpec : RecordBase
{
    private short lowWord;

    private short highWord;

    /// <summary>
    /// Created with each instance so the constructors and Unpack can set its value without a null
    /// check; SetExtras may replace it later.
    /// </summary>
    private ShadingRecord extras = new ShadingRecord();

    private byte category;

    private bool flagOne;

    private bool flagTwo;

    internal BorderSpec()
    {
    }

    internal BorderSpec(short low, short high, short shading, byte categoryValue, bool first, bool second)
    {
        lowWord = low;
        highWord = high;
        extras.SetValue((byte)shading);
        category = categoryValue;
        flagOne = first;
        flagTwo = second;
    }

    internal BorderSpec(int packed)
    {
        Unpack(packed);
    }

    internal short GetLowWord()
    {
        return lowWord;
    }

    internal void SetLowWord(short value)
    {
        lowWord = value;
    }

    internal short GetHighWord()
    {
        return highWord;
    }

    internal void SetHighWord(short value)
    {
        highWord = value;
    }

    internal ShadingRecord GetExtras()
    {
        return extras;
    }

    internal void SetExtras(ShadingRecord value)
    {
        extras = value;
    }

    internal byte GetCategory()
    {
        return category;
    }

    internal void SetCategory(byte value)
    {
        category = value;
    }

    internal bool IsFlagOne()
    {
        return flagOne;
    }

    internal void SetFlagOne(bool value)
    {
        flagOne = value;
    }

    internal bool IsFlagTwo()
    {
        return flagTwo;
    }

    internal void SetFlagTwo(bool value)
    {
        flagTwo = value;
    }

    /// <summary>
    /// Bits 0-7 hold the low word, 8-15 the high word, 16-23 the shading, 24-28 the five-bit
    /// category, and 29 and 30 the two flags; bit 31 is not read. Example: 0x61030201 gives low 1,
    /// high 2, shading 3, category 1 (0x61 &amp; 0x1F), and both flags true.
    /// </summary>
    private void Unpack(int packed)
    {
        SetLowWord((short)(packed & 0xFF));
        SetHighWord((short)((packed >> 8) & 0xFF));
        GetExtras().SetValue((byte)(packed >> 16));
        SetCategory((byte)((packed >> 24) & 0x1F));
        SetFlagOne((packed >> 29 & 1) == 1);
        SetFlagTwo((packed >> 30 & 1) == 1);
    }

    internal zaw ToRecord()
    {
        zaw record = new zaw();
        record.glmf(GetLowWord());
        record.glmh((zaw.zax)GetHighWord());
        record.glmj(GetCategory());
        record.glml(IsFlagOne());
        record.glmn(IsFlagTwo());
        record.glmd(GetExtras().BuildPaletteMap());
        return record;
    }

    protected override void ReadFrom(BinaryReader reader)
    {
        Unpack(reader.ReadInt32());
    }

    protected override void WriteTo(BinaryWriter writer)
    {
        // The two constants are 1 << 29 and 1 << 30, the same flag bits that Unpack reads.
        int value = (int)GetLowWord() | (GetHighWord() << 8) | (GetExtras().GetValue() << 16) | (GetCategory() << 24) | (IsFlagOne() ? 536870912 : 0) | (IsFlagTwo() ? 1073741824 : 0);
        writer.Write(value);
    }
}
