/*
 * Codec step whose three key arrays come from the ASCII bytes of its source string, taken forward
 * and reversed, mixed with the three rows of ArchiveConstants.MAGIC1; each decode method returns a
 * character for an index from those keys.
 */
using System;
using System.Text;

internal sealed class ByteMixer : TextCodecBase
{
    internal ByteMixer(string source) : base(source)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(source);
        byte[] reversed = Encoding.ASCII.GetBytes(source);
        Array.Reverse(reversed, 0, reversed.Length);
        // The source must supply at least FirstKey().Length ASCII bytes, and MAGIC1 must have that
        // many columns.
        for (int index = 0; index < FirstKey().Length; index++)
        {
            FirstKey()[index] = (byte)(ArchiveConstants.MAGIC1[2, index] ^ bytes[index]);
            SecondKey()[index] = (byte)(ArchiveConstants.MAGIC1[1, index] + reversed[index] - 50);
            // & binds tighter than |, so this computes MAGIC1[0, i] | (bytes[i] & 51).
            ThirdKey()[index] = (byte)(ArchiveConstants.MAGIC1[0, index] | bytes[index] & 51);
        }
    }

    internal override char DecodeFirst(string text, int index)
    {
        // + binds tighter than ^, so the key byte is XORed with the character code plus 5.
        return (char)(FirstKey()[index] ^ text[index] + 5);
    }

    internal override char DecodeSecond(string text, int index)
    {
        return (char)(SecondKey()[index] | ArchiveConstants.MAGIC1[1, index]);
    }

    internal override char DecodeThird(string text, int index)
    {
        char result;
        if (index % 3 == 0)
        {
            // Every third index lowers the first MAGIC1 row by 10 before OR-ing; other indices use
            // the second row unchanged.
            result = (char)(ThirdKey()[index] | ArchiveConstants.MAGIC1[0, index] - 10);
        }
        else
        {
            result = (char)(ThirdKey()[index] | ArchiveConstants.MAGIC1[1, index]);
        }
        return result;
    }

    internal override TextCodecBase Create(string source)
    {
        return new ByteMixer(source);
    }
}
