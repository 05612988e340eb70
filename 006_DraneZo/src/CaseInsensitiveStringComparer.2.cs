/*
 * Orders strings ignoring letter case, with a fast path for ASCII and a fallback through CharCase
 * for other characters. Characters are compared in pairs; the first difference returns the
 * difference of the folded codes, and when one string is a prefix of the other, the length
 * difference sorts the shorter one first.
 */
using System.Collections.Generic;

internal sealed class CaseInsensitiveStringComparer : IComparer<string>
{
    public static readonly IComparer<string> Instance = new CaseInsensitiveStringComparer();

    public int Compare(string a, string b)
    {
        // Equal strings, including two nulls, return 0; a lone null sorts first.
        if (a == b)
        {
            return 0;
        }
        if (a == null)
        {
            return -1;
        }
        if (b == null)
        {
            return 1;
        }
        int left, right, i, j;
        int lengthA = a.Length;
        int lengthB = b.Length;
        for (i = 0, j = 0; i < lengthA && j < lengthB; i++, j++)
        {
            left = a[i];
            right = b[j];
            // The OR of both codes is at most 127 only when both are ASCII; lowercase letters then
            // become uppercase by flipping bit 5, so 'a' (97) ^ 32 = 65, 'A'.
            if ((left | right) <= 127)
            {
                if (left >= 'a' && left <= 'z')
                {
                    left ^= 32;
                }
                if (right >= 'a' && right <= 'z')
                {
                    right ^= 32;
                }
                if (left != right)
                {
                    return left - right;
                }
            }
            else if (left != right)
            {
                // A non-ASCII pair counts as equal if it matches after upper-casing, or after
                // lower-casing those upper-cased forms.
                left = CharCase.ToUpper((char)left);
                right = CharCase.ToUpper((char)right);
                if (left != right)
                {
                    left = CharCase.ToLower((char)left);
                    right = CharCase.ToLower((char)right);
                    if (left != right)
                    {
                        return left - right;
                    }
                }
            }
        }
        return lengthA - lengthB;
    }
}
