/*
 * Derives two per-position byte tables, joa() and job(), from an ASCII key mixed with
 * ArchiveConstants.MAGIC1. It uses them to map characters one index at a time. CreateCodec returns
 * a new instance for another key.
 */
using System.Text;

internal sealed class MaskedTextCodec : TextCodecBase
{
    internal MaskedTextCodec(string key) : base (key)
    {
        // Encoding.ASCII turns every non-ASCII character into '?'. The key needs at least as many
        // characters as the tables have entries, or the indexing below throws
        // IndexOutOfRangeException.
        byte[] asciiBytes = Encoding.ASCII.GetBytes(key);

        for (int i = 0; i < joa().Length; i++)
        {
            // Each joa byte keeps the key bits allowed by MAGIC1 row 0 and then forces on the bits
            // of row 1 at the same index.
            joa()[i] = (byte) ((ArchiveConstants.MAGIC1[0, i] & asciiBytes[i]) | ArchiveConstants.MAGIC1[1, i]);
        }

        // This must run after the joa loop because each job byte is computed from the finished joa
        // byte at the same position.
        for (int i = 0; i < job().Length; i++)
        {
            job()[i] = (byte) (joa()[i] ^ (ArchiveConstants.MAGIC1[1, i] | asciiBytes[i]));
        }
    }

    internal override char DecodeChar(string text, int index)
    {
        // Uses joa, job and gxz at the same index as the character, so index must be within all
        // three tables and within text.
        return (char) (joa()[index] ^ (text[index] + job()[index]- gxz()[index]));
    }

    internal override char EncodeChar(string text, int index)
    {
        return (char) (job()[index] | ArchiveConstants.MAGIC1[1, index]);
    }

    internal override char __n0c4fd4841796abbabfe3ebc1(string text, int index)
    {
        char retval = '0';

        if (index % 3 == 0)
        {
            retval = (char)(job()[index] | ArchiveConstants.MAGIC1[1, index]);
        }
        else
        {
            retval = (char)(job()[index] | ArchiveConstants.MAGIC1[1, index]);
        }

        return retval;
    }

    internal override TextCodecBase CreateCodec(string key)
    {
        return new MaskedTextCodec(key);
    }
}
