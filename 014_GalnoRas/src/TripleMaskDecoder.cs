/*
 * Derives three byte masks from a seed string and a three-row constant table, then decodes
 * characters of the text by position using those masks. Each method indexes the masks and the
 * table rows at the same position.
 */
using System;
using System.Text;

internal sealed class TripleMaskDecoder : TextCodecBase
{
    internal TripleMaskDecoder(string seed) : base(seed)
    {
        // The seed's bytes are taken as ASCII, and the reversed copy feeds the second mask from
        // the end of the seed. The loop runs to joa().Length, so a shorter seed makes the indexing
        // throw.
        byte[] forward = Encoding.ASCII.GetBytes(seed);
        byte[] backward = Encoding.ASCII.GetBytes(seed);
        Array.Reverse(backward, 0, backward.Length);
        for (int i = 0; i < joa().Length; i++)
        {
            joa()[i] = (byte)(ArchiveConstants.MAGIC1[0, i] & forward[i]);
            job()[i] = (byte)(ArchiveConstants.MAGIC1[1, i] ^ backward[i]);
            gxz()[i] = (byte)(ArchiveConstants.MAGIC1[2, i] | forward[i]);
        }
    }

    internal override char DecodeFirst(string text, int index)
    {
        // Subtraction binds tighter than XOR, so this computes the mask byte XOR (character minus
        // 10).
        return (char)(joa()[index] ^ text[index] - 10);
    }

    /// <summary>
    /// Subtraction binds tighter than OR, so the table value minus 20 is ORed with the mask byte;
    /// the text argument is not read.
    /// </summary>
    internal override char DecodeSecond(string text, int index)
    {
        return (char)(job()[index] | ArchiveConstants.MAGIC1[1, index] - 20);
    }

    internal override char DecodeThird(string text, int index)
    {
        char result = '0';
        // Positions divisible by three, such as 0, 3 and 6, use XOR with the first table row; all
        // other positions use AND with the second row.
        if (index % 3 == 0)
        {
            result = (char)(gxz()[index] ^ ArchiveConstants.MAGIC1[0, index]);
        }
        else
        {
            result = (char)(gxz()[index] & ArchiveConstants.MAGIC1[1, index]);
        }

        return result;
    }

    internal override TextCodecBase CreateFrom(string seed)
    {
        return new TripleMaskDecoder(seed);
    }
}
