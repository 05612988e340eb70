/*
 * Text codec that builds three per-position byte tables in its constructor from the given value, a
 * byte-reversed copy of it and rows of ArchiveConstants.MAGIC1. The char methods then combine one
 * of these table bytes with a position.
 */
using System.Text;

internal sealed class MagicByteEncoder : TextCodecBase
{
    internal MagicByteEncoder(string val)
        : base(val)
    {
        var asciiVal = Encoding.ASCII.GetBytes(val);
        var asciiRevVal = Encoding.ASCII.GetBytes(val);
        // The second table is built from the reversed bytes, so its position i pairs with the
        // value's character counted from the end.
        System.Array.Reverse(asciiRevVal, 0, asciiRevVal.Length);
        for (int i = 0; i < Tval1.Length; i++)
        {
            this.Tval1[i] = (byte)(ArchiveConstants.MAGIC1[0, i] / asciiVal[i]);
            this.Tval2[i] = (byte)(ArchiveConstants.MAGIC1[1, i] ^ asciiRevVal[i]);
            this.Tval3[i] = (byte)(ArchiveConstants.MAGIC1[2, i] | asciiVal[i]);
        }
    }

    internal override char EncodeKeyChar(string value, int pos)
    {
        return (char)(this.Tval1[pos] ^ value[pos]);
    }

    internal override char EncodeMaskChar(string value, int pos)
    {
        return (char)(this.Tval2[pos] | ArchiveConstants.MAGIC1[1, pos]);
    }

    internal override char GetChar2(string value, int pos)
    {
        char ret = '0';
        // Positions 0, 3, 6 and so on mask MAGIC1 row 0 with 100, and every other position masks
        // row 1 with 26.
        if (pos % 3 == 0)
        {
            ret = (char)(this.Tval3[pos] | (ArchiveConstants.MAGIC1[0, pos] & 100));
        }
        else
        {
            ret = (char)(this.Tval3[pos] | (ArchiveConstants.MAGIC1[1, pos] & 26));
        }
        return ret;
    }

    internal override TextCodecBase CreateEncoder(string val)
    {
        return new MagicByteEncoder(val);
    }
}
