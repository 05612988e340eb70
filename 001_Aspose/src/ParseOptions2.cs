/*
 * Packs two clamped levels and four boolean options into one 16-bit flags word, alongside a scale
 * factor and an index. Bits 0–4 hold the primary level, bits 5–8 the secondary level and bits 9–12
 * the options. The initial value 0x600 sets OptionA and OptionB, with both levels at zero.
 */
using System;

internal sealed class ParseOptions2
{

    private double scale = 1.0;
    private Int16 index = -1;
    private Int16 flags = 0x600;

    public ParseOptions2()
    {
    }

    internal double GetScale()
    {
        return scale;
    }
    internal void SetScale(double value)
    {
        scale = value;
    }
    internal int GetPrimaryLevel()
    {
        return flags & 31;
    }
    internal void SetPrimaryLevel(int level)
    {
        // Values of 30 or more are stored as 30, and the 0xFFE0 mask keeps every other bit.
        flags = (short)((flags & 0xFFE0) | (level >= 30 ? 30 : level));
    }
    internal int GetSecondaryLevel()
    {
        return (flags >> 5) & 15;
    }
    internal void SetSecondaryLevel(int level)
    {
        // Clamped to 15 and shifted into bits 5–8; for example, 20 becomes 15 << 5 = 0x1E0.
        flags = (short)((flags & 0xFE1F) | ((level >= 15 ? 15 : level) << 5));
    }
    internal int GetIndex()
    {
        return index;
    }
    internal void SetIndex(int value)
    {
        // Narrowed to Int16, so values outside that range wrap.
        index = (short)value;
    }

    internal bool IsOptionA()
    {
        return HasFlag(0x200);
    }
    internal void SetOptionA(bool value)
    {
        SetFlag(0x200, value);
    }
    internal bool IsOptionB()
    {
        return HasFlag(0x400);
    }
    internal void SetOptionB(bool value)
    {
        SetFlag(0x400, value);
    }
    internal bool IsOptionC()
    {
        return HasFlag(0x800);
    }
    internal void SetOptionC(bool value)
    {
        SetFlag(0x800, value);
    }
    internal bool IsOptionD()
    {
        return HasFlag(0x1000);
    }
    internal void SetOptionD(bool value)
    {
        SetFlag(0x1000, value);
    }
    private bool HasFlag(int mask)
    {
        return (flags & mask) != 0;
    }
    private void SetFlag(int mask, bool value)
    {
        if (value)
            flags = (short)(flags | mask);
        else
            flags = (short)(flags & ~mask);
    }
}
