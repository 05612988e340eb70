/*
 * Orders strings ordinally while ignoring case, character by character. ASCII pairs take a fast
 * path, and other characters are folded to invariant upper case and then to lower case. When one
 * string is a prefix of the other, the shorter one sorts first.
 */
using System;
using System.Collections;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>Case insensitive comparer for ordinal strings.</summary>
    internal class StringOrdinalIgnoreCaseComparer : IComparer
    {
        private StringOrdinalIgnoreCaseComparer()
        {
        }

        public int Compare(object a, object b)
        {
            // The same reference, including two nulls, compares equal, and null sorts before any
            // string.
            if (a == b)
                return 0;
            if (a == null)
                return -1;
            if (b == null)
                return 1;

            string aa = (string)a;
            string bb = (string)b;

            int alen = aa.Length;
            int blen = bb.Length;

            for (int aPos = 0, bPos = 0; aPos < alen && bPos < blen; aPos++, bPos++)
            {
                // Compare ignore-case
                // Convert to upper, if that doesn't work then convert to lower,
                // .NET 2.0 seems to do this.

                int achr = aa[aPos];
                int bchr = bb[bPos];

                // When both chars are below 0x80, flipping bit 0x20 turns a-z into A-Z, so 'a'
                // against 'B' compares 'A' with 'B' and returns -1.
                if (((achr | bchr) & 0xFF80) == 0)
                {
                    if (achr >= 'a' && achr <= 'z')
                        achr ^= ('a' - 'A');
                    if (bchr >= 'a' && bchr <= 'z')
                        bchr ^= ('a' - 'A');
                    if (achr != bchr)
                        return achr - bchr;
                }
                else
                {
                    if (achr != bchr)
                    {
                        // Folding to upper case and then to lower case catches pairs that agree in
                        // only one of the two forms.
                        achr = PalCharacter.ToUpperInvariant((char)achr);
                        bchr = PalCharacter.ToUpperInvariant((char)bchr);

                        if (achr != bchr)
                        {
                            achr = PalCharacter.ToLowerInvariant((char)achr);
                            bchr = PalCharacter.ToLowerInvariant((char)bchr);

                            if (achr != bchr)
                                return achr - bchr;
                        }
                    }
                }
            }

            // Reached only when the shared prefix matches, e.g. "ab" against "ABC" gives 2 - 3 =
            // -1.
            return alen - blen;
        }

        public static readonly IComparer Default = new StringOrdinalIgnoreCaseComparer();
    }
}
