using System;
using System.Collections.Generic;

/// <summary>
/// Orders strings without regard to case; null sorts before any non-null string.
/// </summary>
internal sealed class LooseStringComparer : System.Collections.Generic.IComparer<System.String>
{
    /// <summary>
    /// The shared instance.
    /// </summary>
    public static readonly System.Collections.Generic.IComparer<System.String> Instance = new LooseStringComparer();

    /// <returns>
    /// Zero if equal, a negative value if left sorts before right,
    /// otherwise a positive value.
    /// </returns>
    public System.Int32 Compare(System.String left, System.String right)
    {
        System.Int32 llen, rlen, l, r;
        // Reference equality returns early, including when both strings are null.
        if (left == right)
        {
            return 0;
        }

        if (left == null)
        {
            return -1;
        }
        else if (right == null)
        {
            return 1;
        }

        llen = left.Length;
        rlen = right.Length;

        for (l = 0, r = 0; l < llen && r < rlen; l++, r++)
        {
            System.Int32 lch = left[l];
            System.Int32 rch = right[r];
            // Only when both chars are ASCII is the fast path taken; clearing bit 0x20 maps a-z to
            // A-Z, so 'a' equals 'A'.
            if ((lch | rch) <= 127)
            {
                // Convert to uppercase in the ASCII range.
                if (lch >= 'a' && lch <= 'z')
                {
                    lch = lch & ~0x20;
                }
                if (rch >= 'a' && rch <= 'z')
                {
                    rch = rch & ~0x20;
                }
                if (lch != rch)
                {
                    // Case insensitive
                    return lch - rch;
                }
            }
            else
            {
                if (lch != rch)
                {
                    // If characters differ then we'll do
                    // case-insensitive comparison of the
                    // characters.
                    lch = CharUtil.ToUpperInvariant((char)lch);
                    rch = CharUtil.ToUpperInvariant((char)rch);
                    if (lch != rch)
                    {
                        lch = CharUtil.ToLowerInvariant((char)lch);
                        rch = CharUtil.ToLowerInvariant((char)rch);
                        if (lch != rch)
                        {
                            return lch - rch;
                        }
                    }
                }
            }
        }
        // When one string is a prefix of the other, the shorter one sorts first, e.g. "ab" before
        // "ABC".
        return llen - rlen;
    }
}
