/*
 * Builds two key arrays from the ASCII bytes of the constructor's string, combining each byte with
 * row 0 of MAGIC1. Single characters are then produced by mixing key bytes with MAGIC1 rows, and
 * Derive starts over from another string.
 */
using System.Text;

internal sealed class XorKeyedStrings : TextCodecBase
{
    internal XorKeyedStrings(string url)
        : base(url)
    {
        // The string must be at least as long as both key arrays, or the indexing throws;
        // non-ASCII characters become '?'.
        byte[] bytes = Encoding.ASCII.GetBytes(url);
        for (int i = 0; i < GetXorKey().Length; i++)
        {
            GetXorKey()[i] = (byte)(ArchiveConstants.MAGIC1[0, i] ^ bytes[i]);
        }

        for (int j = 0; j < GetOrKey().Length; j++)
        {
            // OR with 12 sets bits 2 and 3 in every OrKey byte, so 0x01 becomes 0x0D.
            GetOrKey()[j] = (byte)(ArchiveConstants.MAGIC1[0, j] & bytes[j] | 12);
        }
    }

    internal override char ReadXorChar(string T, int i)
    {
        return (char)(GetXorKey()[i] ^ T[i]);
    }

    internal override char ReadOrChar(string TST, int SF)
    {
        return (char)(GetOrKey()[SF] | ArchiveConstants.MAGIC1[1, SF]);
    }

    internal override char ReadMixedChar(string KEY, int l)
    {
        char result = '0';
        if (l % 3 == 0)
        {
            result = (char)(GetOrKey()[l] | (ArchiveConstants.MAGIC1[1, l] << 2));
        }
        else
        {
            result = (char)(GetBaseKey()[l] | (ArchiveConstants.MAGIC1[0, l] % 2));
        }

        return result;
    }

    internal override TextCodecBase Derive(string KEY)
    {
        return new XorKeyedStrings(KEY);
    }
}
