using System;
using System.Collections.Generic;

/// <summary>
/// Case-insensitive ordering: null sorts first, and when one string is a prefix of the other, the
/// shorter sorts first.
/// </summary>
internal sealed class LooseStringComparer2 : IComparer<string>
{
    public static readonly IComparer<string> Instance = new LooseStringComparer2();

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

        string str1 = x;
        string str2 = y;
        int length1 = str1.Length;
        int length2 = str2.Length;
        int index1;
        int index2;
        for (index1 = 0, index2 = 0; index1 < length1 && index2 < length2; ++index1, ++index2)
        {
            int ch1 = str1[index1];
            int ch2 = str2[index2];
            // Fast path for ASCII: XOR with 32 turns a-z into A-Z.
            if ((ch1 | ch2) <= 127)
            {
                if (ch1 >= 97 && ch1 <= 122)
                {
                    ch1 ^= 32;
                }

                if (ch2 >= 97 && ch2 <= 122)
                {
                    ch2 ^= 32;
                }

                if (ch1 != ch2)
                {
                    return ch1 - ch2;
                }
            }
            else if (ch1 != ch2)
            {
                // Non-ASCII characters are compared upper-cased, then lower-cased, to catch
                // characters whose case forms differ.
                ch1 = CharCasing.ToUpperInvariant((char)ch1);
                ch2 = CharCasing.ToUpperInvariant((char)ch2);
                if (ch1 != ch2)
                {
                    ch1 = CharCasing.ToLowerInvariant((char)ch1);
                    ch2 = CharCasing.ToLowerInvariant((char)ch2);
                    if (ch1 != ch2)
                    {
                        return ch1 - ch2;
                    }
                }
            }
        }

        return length1 - length2;
    }
}
