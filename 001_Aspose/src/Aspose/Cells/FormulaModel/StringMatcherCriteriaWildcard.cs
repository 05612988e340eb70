/*
 * Matches values against a pattern held as a char array, where '?' stands for any one character,
 * '*' for any run of characters, and '~' escapes a following '*', '?' or '~'. Match and Compare
 * both run the recursive MatchWildcard from the start of pattern and value, and Match only tests
 * that result for zero. When case does not matter, each value character is uppercased before it is
 * compared, so the pattern's letters must already be uppercase; the constructor does this when
 * resetCase is set. DeriveInstance is not supported and throws.
 */
using System;

using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
    internal class StringMatcherCriteriaWildcard : IStringMatcherCriteria, IStringMatcher
    {
        readonly char[] _charsWithWildcard;
        readonly bool _caseSensitive;

        /// <summary>
        /// The array is kept, not copied, so uppercasing writes into the caller's own array and the
        /// caller sees the change. With resetCase false and case-insensitive matching, the caller
        /// must supply pattern letters already in upper case for them to match.
        /// </summary>
        internal StringMatcherCriteriaWildcard(char[] charsWithWildcard, bool caseSensitive, bool resetCase)
        {
            this._charsWithWildcard = charsWithWildcard;
            this._caseSensitive = caseSensitive;

            if (resetCase && !caseSensitive)
            {
                for (int j = 0; j < charsWithWildcard.Length; j++)
                {
                    charsWithWildcard[j]=Char.ToUpper(charsWithWildcard[j]);
                }
            }
        }

        public IStringMatcherCriteria DeriveInstance(string key)
        {
            // Both overloads throw CellsException, so callers must not derive new keys from a
            // wildcard matcher.
            throw new CellsException(ExceptionType.InvalidData, "Invalid string match model");
        }

        public IStringMatcherCriteria DeriveInstance(FormulaCalcNodeString key)
        {
            throw new CellsException(ExceptionType.InvalidData, "Invalid string match model");
        }

        public bool IsRegex
        {
            get { return true; }
        }

        public char[] KeyChars
        {
            get { return this._charsWithWildcard; }
        }


        public string Key
        {
            get
            {
                // Builds a new string on each call, with the '~', '*' and '?' characters left in.
                return new String(this._charsWithWildcard);
            }
        }

        public bool CaseSensitive
        {
            get { return this._caseSensitive; }
        }

        public bool Match(FormulaCalcNodeString ns)
        {
            return this.MatchWildcard(ns.StringValue.ToCharArray(), 0, 0) == 0;
        }

        public bool Match(string strValue)
        {
            return this.MatchWildcard(strValue.ToCharArray(), 0, 0) == 0;
        }

        public int Compare(string sv)
        {
            return this.MatchWildcard(sv.ToCharArray(), 0, 0);
        }

        public int Compare(FormulaCalcNodeString ns)
        {
            return this.MatchWildcard(ns.StringValue.ToCharArray(), 0, 0);
        }

        /// <summary>
        /// Returns 0 on a match from pattern index i and value index j. It returns 1 where the
        /// pattern sorts after the value, which includes a value that runs out too soon, and -1
        /// where the pattern sorts before it, which includes leftover value characters. Literal
        /// characters decide the sign at the first difference: case-insensitive pattern "B" against
        /// "a" compares 'B' with 'A' and returns 1.
        /// </summary>
        int MatchWildcard(char[] chs2, int i, int j)
        {
            for (; i < this._charsWithWildcard.Length; i++, j++)
            {
                if (!(j < chs2.Length))
                {
                    // An exhausted value still matches only when the rest of the pattern is made
                    // of '*' alone, e.g. "ab*" or "ab**" against "ab".
                    if (new String(this._charsWithWildcard, i, this._charsWithWildcard.Length - i).TrimEnd('*').Length == 0)
                        return 0;

                    return 1;
                }

                switch (this._charsWithWildcard[i])
                {
                    case '~':
                        {
                            // A '~' followed by '*', '?' or '~' steps over to that character and
                            // compares it literally. A '~' at the end of the pattern, or before
                            // any other character, is itself compared literally.
                            if (i + 1 < this._charsWithWildcard.Length)
                            {
                                char c = this._charsWithWildcard[i + 1];

                                if (c == '*' || c == '?' || c == '~')
                                {
                                    i++;
                                }
                            }

                            var u = this._caseSensitive ? chs2[j] : Char.ToUpper(chs2[j]);

                            if (this._charsWithWildcard[i] > u)
                            {
                                return 1;
                            }

                            if (this._charsWithWildcard[i] < u)
                            {
                                return -1;
                            }
                            break;
                        }
                    case '?':
                        // '?' consumes one value character of any kind; the loop's j++ makes the
                        // step.
                        break;
                    case '*':
                        {
                            // A trailing '*' matches any remainder, so "AB*" matches "ABXYZ".
                            i++;

                            if (i == this._charsWithWildcard.Length)
                            {
                                return 0;
                            }

                            // The '*' first matches nothing, then widens one character at a time.
                            // For example, "A*C" against "ABC": at j=1 the rest "C" meets "B" and
                            // gives 1, then at j=2 "C" meets "C" and gives 0, so the value
                            // matches.
                            int num = this.MatchWildcard(chs2, i, j);

                            if (num == 0)
                            {
                                return 0;
                            }

                            j++;

                            if (j == chs2.Length)
                            {
                                // When every split point fails, the method returns the result of
                                // the first attempt, where '*' matched nothing.
                                return num;
                            }

                            while (this.MatchWildcard(chs2, i, j) != 0)
                            {
                                j++;

                                if (j == chs2.Length)
                                {
                                    return num;
                                }
                            }

                            return 0;
                        }
                    default:
                        {
                            var t = this._caseSensitive ? chs2[j] : Char.ToUpper(chs2[j]);

                            if (this._charsWithWildcard[i] > t)
                            {
                                return 1;
                            }
                            if (this._charsWithWildcard[i] < t)
                            {
                                return -1;
                            }
                            break;
                        }
                }
            }
            // Here the pattern is used up while value characters remain, so "AB" against "ABC"
            // returns -1.
            if (j < chs2.Length)
            {
                return -1;
            }
            return 0;
        }
    }
}
