/*
 * Picks a text encoding by comparing the start of a byte buffer against the Preambles entries in
 * order. It returns the Encodings entry at the same index and, through skipBytes, the length of
 * the matched signature for the caller to skip. It also looks up a length by id, with a fallback.
 */
using System.Collections.Generic;
using System.Text;

internal static class ByteOrderMarkDetector
{
    private static readonly IDictionary<int, int> SignatureLengths;
    private static readonly byte[] Utf8Preamble;
    private static readonly byte[] Preamble2;
    private static readonly byte[] Preamble3;
    private static readonly byte[] Preamble4;
    private static readonly byte[] Preamble5;
    private static readonly byte[] Preamble6;
    private static readonly byte[][] Preambles;
    private static readonly System.Text.Encoding[] Encodings;

    /// <summary>
    /// Returns the stored length for id, or defMax when SignatureLengths has no entry for it.
    /// </summary>
    public static int LookupOrDefault(int id, int defMax)
    {
        if (!SignatureLengths.ContainsKey(id))
        {
            return defMax;
        }

        return SignatureLengths[id];
    }

    public static System.Text.Encoding DetectEncoding(byte[] bytes, int fileLen, out int skipBytes)
    {
        System.Text.Encoding encoding = null;
        skipBytes = 0;
        // Buffers of two bytes or fewer are rejected with null, whatever fileLen says.
        if(bytes.Length <= 2) return null; 
        // The loop stops at the first match. A signature that is a prefix of a later one would
        // therefore hide the later one if it came first.
        for(int i = 0; i < Preambles.Length && encoding == null; i++)
        {
            byte[] sig = Preambles[i];
            int len = sig.Length;
            if(len <= fileLen)
            {
                bool matches = true;
                for(int j = 0; j < len; j++)
                {
                    if(sig[j] != bytes[j])
                    {
                        matches = false;
                        break;
                    }
                }
                if(matches)
                {
                    encoding = Encodings[i];
                    skipBytes = len;
                }
            }
        }
        return encoding;
    }

    public static byte[] GetUtf8Preamble()
    {
        return Utf8Preamble;
    }
}
