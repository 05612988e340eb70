/*
 * Keeps a text tag, a flag byte and two unsigned offsets, and splits the flag byte into a six-bit
 * low field and a two-bit high field that decides restriction.
 */
using System;

internal sealed class FlaggedValue
{
    private Byte flags;
    private String text;
    private UInt32 offsetA;
    private UInt32 offsetB;
    
    public String GetText()
    {
        return text;
    }

    public void SetText(String value)
    {
        text = value;
    }

    public byte GetFlags()
    {
        return flags;
    }

    public void SetFlags(Byte value)
    {
        flags = value;
    }

    public uint GetOffsetA()
    {
        return offsetA;
    }

    public void SetOffsetA(UInt32 value)
    {
        offsetA = value;
    }

    public uint GetOffsetB()
    {
        return offsetB;
    }

    public void SetOffsetB(UInt32 value)
    {
        offsetB = value;
    }

    public UInt32 GetLowBits()
    {
        // Masks with 0x3F, so flags 0xC5 gives 5.
        return (UInt32)(flags & 0b00111111);
    }

    public UInt32 GetHighBits()
    {
        // The top two bits stay in place, unshifted: flags 0xC5 gives 0xC0 (192), not 3.
        return (UInt32)(flags & 0b11000000);
    }

    public Boolean IsRestricted()
    {
        var highBits = GetHighBits();
        // Text must be set first. Tags "I" and "C" are unrestricted only when both high bits are
        // set; any other tag is unrestricted only when both are clear.
        if (text.Equals("I") || text.Equals("C"))
        {
            if (highBits == 0b11000000)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            if (highBits == 0b00000000)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        
    }
}
