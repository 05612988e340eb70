/*
 * Orders strings without regard to case, with null sorting before any string. ASCII pairs fold
 * lowercase letters to uppercase by flipping bit 0x20. Other differing characters go through
 * CharNormalizer's upper and then lower mappings. When one string is a prefix of the other, length
 * decides.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class CaseInsensitiveStringComparer : IComparer<string>
{
    public static readonly IComparer<string> instance = new CaseInsensitiveStringComparer();

    public int Compare(string x, string y)
    {
        if (x == y)
        {
            return 0;
        }
        if (x == null)
        {
            return -1;
        }
        if (y == null)
        {
            return 1;
        }

        int ix, iy, cx, cy;
        int lenx = x.Length, leny = y.Length;
        for (ix = 0, iy = 0; ix < lenx && iy < leny; ix++, iy++)
        {
            cx = x[ix];
            cy = y[iy];
            // The OR of the two codes stays within 0x7F only when both are ASCII. For example, 'a'
            // (0x61) XOR 0x20 gives 'A' (0x41).
            if ((cx | cy) <= 0x7F)
            {
                if (cx >= 'a' && cx <= 'z')
                {
                    cx ^= 0x20;
                }
                if (cy >= 'a' && cy <= 'z')
                {
                    cy ^= 0x20;
                }
                if (cx != cy)
                {
                    return cx - cy;
                }
            }
            else if (cx != cy)
            {
                // The pair counts as equal if either the upper or the lower mapping makes the
                // characters match.
                cx = CharNormalizer.ToUpperCase((char)cx);
                cy = CharNormalizer.ToUpperCase((char)cy);
                if (cx != cy)
                {
                    cx = CharNormalizer.ToLowerCase((char)cx);
                    cy = CharNormalizer.ToLowerCase((char)cy);
                    if (cx != cy)
                    {
                        return cx - cy;
                    }
                }
            }
        }
        // When all shared characters match, the shorter string sorts first: "ab" against "ABC"
        // gives 2 - 3 = -1.
        return lenx - leny;
    }
}
