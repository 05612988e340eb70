/*
 * CharTransformer whose three byte arrays are filled from the rows of CipherConstants.seedTable
 * combined with the ASCII bytes of the given string. Its per-position methods derive characters
 * from those arrays.
 */
using System;
using System.Linq;
using System.Text;

internal sealed class TableTextCodec : CharTransformer
{
    internal TableTextCodec(string theData)
        : base(theData)
    {
        // Encoding.ASCII turns any non-ASCII character into a question mark. The loop indexes
        // these bytes up to Primary().Length, so the string needs at least that many characters,
        // and a zero byte there makes the division throw.
        byte[] theEntropicByte1 = System.Text.Encoding.ASCII.GetBytes(theData);
        byte[] theEntropicByte2 = System.Text.Encoding.ASCII.GetBytes(theData);
        // The reversed copy feeds Secondary, so position i there uses the string's character
        // counted from the end.
        Array.Reverse(theEntropicByte2, 0, theEntropicByte2.Length);
        for (int i = 0; i < this.Primary().Length; i++)
        {
            this.Primary()[i] = (byte)(CipherConstants.seedTable[0, i] / theEntropicByte1[i]);
            this.Secondary()[i] = (byte)(CipherConstants.seedTable[1, i] ^ theEntropicByte2[i]);
            this.Tertiary()[i] = (byte)(CipherConstants.seedTable[2, i] | theEntropicByte1[i]);
        }
    }

    internal override char XorChar(string text, int p)
    {
        return (char)(this.Primary()[p] ^ text[p]);
    }

    /// <summary>
    /// Ignores text; the result depends only on Secondary and the seed table at p.
    /// </summary>
    internal override char OrChar(string text, int p)
    {
        return (char)(this.Secondary()[p] | CipherConstants.seedTable[1, p]);
    }

    internal override char SelectChar(string text, int p)
    {
        char val = '0';
        // Positions divisible by 3, such as 0 and 3, mask seed row 0 with 100. Other positions,
        // such as 4, mask seed row 1 with 26.
        if (p % 3 == 0)
        {
            val = (char)(this.Tertiary()[p] | (CipherConstants.seedTable[0, p] & 100));
        }
        else
        {
            val = (char)(this.Tertiary()[p] | (CipherConstants.seedTable[1, p] & 26));
        }

        return val;
    }

    /// <summary>
    /// Runs the constructor again, so the new instance's arrays are derived from obj.
    /// </summary>
    internal override CharTransformer CreateFor(string obj)
    {
        return new TableTextCodec(obj);
    }
}
