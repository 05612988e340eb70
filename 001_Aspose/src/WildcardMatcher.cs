/*
 * Matches text against a character pattern where '?' stands for any one character, '*' for any run
 * including none, and '~' makes a following '*', '?' or '~' literal. Every match goes through the
 * recursive Compare, which gives 0 on a match and otherwise 1 or -1 from the first literal
 * mismatch or a length difference. The query-building methods always throw, and case folding of
 * the pattern happens once in the constructor.
 */
using System;
using Aspose.Cells;

/// <summary>
/// A wildcard compares text that contains wildcard characters.
/// </summary>
internal sealed class WildcardMatcher : IQueryBuilder, IComparableName
{
    private readonly char[] pattern;
    private readonly bool caseSensitive;
    private System.Text.RegularExpressions.Regex regex;

    /// <summary>
    /// The array is kept without copying, so with simpleCase set and case-insensitive matching the
    /// caller's own array is uppercased.
    /// </summary>
    internal WildcardMatcher(char[] pattern, bool caseSensitively, bool simpleCase)
    {
        this.pattern = pattern;
        this.caseSensitive = caseSensitively;
        if (simpleCase)
        {
            if (!caseSensitively)
            {
                // the comparer never considers case
                for (int i = 0; i < pattern.Length; i++)
                {
                    pattern[i] = char.ToUpper(pattern[i]);
                }
            }
        }
    }

    /// <summary>
    /// Both query methods reject every call with a CellsException of type InvalidData.
    /// </summary>
    public IQueryBuilder Where(string patternText)
    {
        throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301225889));
    }

    public IQueryBuilder Filter(StringValue2 patternText)
    {
        throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301225889));
    }

    public bool IsActive
    {
        get { return true; }
    }

    public char[] GetPattern()
    {
        return pattern;
    }

    public string Label
    {
        get { return new string(pattern); }
    }

    public bool IsCaseSensitive()
    {
        return caseSensitive;
    }

    public bool Matches(StringValue2 patternText)
    {
        return Compare(patternText.bzic().ToCharArray(), 0, 0) == 0;
    }

    public bool IsMatchText(string patternText)
    {
        return Compare(patternText.ToCharArray(), 0, 0) == 0;
    }

    /// <summary>
    /// Returns the raw Compare result, not a position: 0 on match, else 1 or -1; CountMatches below
    /// does the same.
    /// </summary>
    public int IndexOfName(string txt)
    {
        return Compare(txt.ToCharArray(), 0, 0);
    }

    public int CountMatches(StringValue2 patternText)
    {
        return Compare(patternText.bzic().ToCharArray(), 0, 0);
    }

    /// <summary>
    /// wPos and tPos walk pattern and text together; after a '*' the recursive calls resume from
    /// the next pattern position at various text offsets.
    /// </summary>
    private int Compare(char[] text, int wPos, int tPos)
    {
        char[] wildcards = this.pattern;
        for (; wPos < wildcards.Length; wPos++, tPos++)
        {
            // Text ran out first: only a lone trailing '*' still matches, so pattern "a*" matches
            // "a", while pattern "ab" against "a" gives 1.
            if (tPos >= text.Length)
            {
                if (wildcards[wPos] == '*'
                    && wPos + 1 == wildcards.Length)
                {
                    return 0;
                }
                return 1;
            }
            switch (wildcards[wPos])
            {
                case '?':
                    break;
                case '*':
                    {
                        // A '*' at the end of the pattern matches whatever text remains.
                        wPos++;

                        if (wPos == wildcards.Length)
                        {
                            return 0;
                        }

                        // First tries the star as empty; this result is returned if no later
                        // offset matches.
                        int nIndex = Compare(text, wPos, tPos);

                        if (nIndex == 0)
                        {
                            return 0;
                        }

                        tPos++;

                        if (tPos == text.Length)
                        {
                            return nIndex;
                        }

                        // Then lets the star absorb one more character at a time: pattern "*c"
                        // against "abc" fails at offsets 0 and 1 and matches at offset 2.
                        do
                        {
                            if (Compare(text, wPos, tPos) == 0) return 0;
                            tPos++;
                        } while (tPos != text.Length);
                        return nIndex;
                    }
                case '~':
                    {
                        //skip to the next char;

                        if (wPos + 1 < wildcards.Length)
                        {
                            switch (wildcards[wPos + 1])
                            {
                                case '*':
                                case '?':
                                case '~':
                                    {
                                        wPos++;
                                        break;
                                    }

                            }
                        }

                        // Case-insensitive mode uppercases only the text here; the pattern is
                        // uppercased only by the constructor when simpleCase is set.
                        char ck = (this.caseSensitive) ? text[tPos] : char.ToUpper(text[tPos]);
                        // Positive when the pattern character is greater: pattern "B" against "a",
                        // case-insensitive, compares 'B' with 'A' and gives 1.
                        if (wildcards[wPos] > ck)
                        {
                            return 1;
                        }
                        if (wildcards[wPos] < ck)
                        {
                            return -1;
                        }
                        break;
                    }
                default:
                    {
                        char ck = (this.caseSensitive) ? text[tPos] : char.ToUpper(text[tPos]);
                        if (wildcards[wPos] > ck)
                        {
                            return 1;
                        }
                        if (wildcards[wPos] < ck)
                        {
                            return -1;
                        }
                        break;
                    }
            }
        }

        // Pattern used up with text left over gives -1, so pattern "ab" does not match "abc".
        if (tPos < text.Length)
            return -1;
        return 0;
    }
}
