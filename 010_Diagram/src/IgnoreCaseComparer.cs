/*
 * Orders strings ordinally while ignoring case, through one shared Instance usable wherever a
 * non-generic IComparer is needed. The same reference compares equal and null sorts before any
 * string. Otherwise characters are compared pairwise and the first difference decides.
 */
using System;using System.Collections;
using System.Collections.Generic;

sealed class IgnoreCaseComparer : IComparer
{
    private IgnoreCaseComparer()
    {
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public static readonly IComparer Instance = new IgnoreCaseComparer();

            public int Compare(object el, object er)
            {
                if (el == er)
                    return 0;

                if (el == null)
                    return -1;

                if (er == null)
                    return 1;

                string lhs = (string)el, rhs = (string)er;
                var lhsLen = lhs.Length;
                var rhsLen = rhs.Length;
                int count, ll;

                for (count = 0, ll = 0; count < lhsLen && ll < rhsLen; count++, ll++)
                {
                    var l = lhs[count];
                    var r = rhs[ll];

                    // Both characters are ASCII: lowercase letters are folded to uppercase by
                    // clearing bit 5, so 'q' matches 'Q', and '_' (95) sorts after 'a' (folded to
                    // 65).
                    if ((l | r) <= 127)
                    {
                        if (l >= 'a' && l <= 'z')
                            l ^= (char)32;

                        if (r >= 'a' && r <= 'z')
                            r ^= (char)32;

                        if (l != r)
                            return l - r; //return >0; return <0
                    }
                    else
                        if (l != r)
                        {
                            // Non-ASCII pairs match if equal after uppercasing, or after
                            // lowercasing those uppercased values.
                            l = (char)CharCaseHelper.ToUpperInvariantChar(l);
                            r = (char)CharCaseHelper.ToUpperInvariantChar(r);

                            if (l != r)
                            {
                                l = (char)CharCaseHelper.ToLowerInvariantChar(l);
                                r = (char)CharCaseHelper.ToLowerInvariantChar(r);

                                if (l != r)
                                    return l - r; //return >0; return <0
                            }
                        }
                }

                // Every shared character matched, so the shorter string sorts first: "ab" against
                // "ABC" gives -1.
                return lhsLen - rhsLen;  //return >0; return <0
            }
}
