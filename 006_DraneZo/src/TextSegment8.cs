/*
 * Wraps a cached CellKey2 record, exposing its code, sizes, style and child segments. Character
 * tests cast the code to char only when it is at most 65535; larger codes fall back to false or to
 * fixed code lists. The static Trim helpers drop segments matching a character from either end of
 * a list, and IsBoundary uses size, blankness and code ranges to judge two neighbours.
 */
using System.Linq;

internal sealed class TextSegment8 : CachedResult<CellKey2>
{
    internal enum TrimMode
    {
        Leading = 1,
        Trailing = 2,
        Both = 3
    }

    internal float GetScaleX()
    {
        return apdl().height;
    }

    internal float GetScaleY()
    {
        return apdl().width;
    }

    internal int GetKind()
    {
        return apdl().row;
    }

    internal int GetCode()
    {
        return apdl().column;
    }

    internal ITextMetrics GetStyle()
    {
        return apdl().fill;
    }

    internal System.Collections.Generic.List<TextSegment8> GetChildren()
    {
        return apdl().items;
    }

    internal int GetDepth()
    {
        return apdl().flags;
    }

    /// <summary>
    /// Returns the segment's own converted code followed by each child's in list order; without
    /// children no pooled builder is rented.
    /// </summary>
    internal string ToDisplayString()
    {
        string text = CharClass.hakj(GetCode());
        System.Collections.Generic.List<TextSegment8> list = GetChildren();
        if (list == null)
        {
            return text;
        }

        System.Collections.Generic.IEnumerable<int> enumerable = list.Select((TextSegment8 segment) => segment.GetCode());
        System.Text.StringBuilder stringBuilder2 = StringBuilderPool.Rent();

        System.Text.StringBuilder stringBuilder3 = stringBuilder2;
        stringBuilder3.Append(text);
        foreach (int item in enumerable)
        {
            stringBuilder3.Append(CharClass.hakj(item));
        }

        string result = stringBuilder3.ToString();
        // The text is taken before the builder goes back to the pool.
        StringBuilderPool.Return(stringBuilder3);
        return result;
    }

    public static System.Collections.Generic.List<TextSegment8> TrimBoth(System.Collections.Generic.List<TextSegment8> list, char value)
    {
        return Trim(list, value, 1, TrimMode.Both);
    }

    public static System.Collections.Generic.List<TextSegment8> TrimLeading(System.Collections.Generic.List<TextSegment8> list, char value)
    {
        return Trim(list, value, 1, TrimMode.Leading);
    }

    public static System.Collections.Generic.List<TextSegment8> TrimTrailing(System.Collections.Generic.List<TextSegment8> list, char value)
    {
        return Trim(list, value, 1, TrimMode.Trailing);
    }

    /// <summary>
    /// All public wrappers pass count 1, so each inner loop is a single comparison with value. The
    /// leading scan advances i past matches; the trailing scan moves num2 back but never below i,
    /// so they cannot cross. Example: codes for " ab " in Both mode give i = 1, num2 = 2, length 2.
    /// </summary>
    private static System.Collections.Generic.List<TextSegment8> Trim(System.Collections.Generic.List<TextSegment8> list, char value, int count, TrimMode how)
    {
        int num = list.Count;
        int num2 = num - 1;
        int i = 0;
        int num3;
        char c;
        if ((how & TrimMode.Leading) != 0)
        {
            for (; i < num; i++)
            {
                int num4 = 0;
                c = (char)(list[i].GetCode());
                for (num4 = 0; num4 < count; num4++)
                {
                    if (value == c)
                    {
                        break;
                    }
                }

                if (num4 == count)
                {
                    break;
                }
            }
        }

        char c2;
        if ((how & TrimMode.Trailing) != 0)
        {
            num2 = num - 1;
            while (num2 >= i)
            {
                int num5 = 0;
                c2 = (char)(list[num2].GetCode());
                for (num5 = 0; num5 < count; num5++)
                {
                    if (value == c2)
                    {
                        break;
                    }
                }

                if (num5 == count)
                {
                    break;
                }

                num2--;
            }
        }

        // If every segment matches, num2 ends at i - 1 and the length is 0, yielding a new empty
        // list.
        num3 = num2 - i + 1;
        System.Collections.Generic.List<TextSegment8> result = ((num3 != 0) ? list.GetRange(i, num3) : new System.Collections.Generic.List<TextSegment8>());
        // When nothing was trimmed the original list instance is returned, not a copy.
        if (num3 != num)
        {
            return result;
        }

        return list;
    }

    internal bool IsLowerCaseLetter()
    {
        if (GetCode() <= 65535)
        {
            return char.IsLower((char)(GetCode()));
        }

        return false;
    }

    internal bool IsWhitespaceChar()
    {
        if (GetCode() <= 65535)
        {
            return char.IsWhiteSpace((char)(GetCode()));
        }

        return false;
    }

    /// <summary>
    /// Blank means space-like, outside the fixed-width set, and a nonzero GetScaleX: code 32 with
    /// scale 5 is blank, with scale 0 it is not.
    /// </summary>
    internal bool IsBlank()
    {
        if (IsFixedWidthSpace())
        {
            return false;
        }

        if (IsSpaceLike())
        {
            return GetScaleX() != 0f;
        }

        return false;
    }

    /// <summary>
    /// A null b never forms a boundary, while a null a counts as non-CJK. After rejecting
    /// non-positive GetScaleX and blank segments, a boundary exists whenever at least one side
    /// passes IsCjk.
    /// </summary>
    public static bool IsBoundary(TextSegment8 a, TextSegment8 b)
    {
        if (b == null)
        {
            return false;
        }

        if ((a != null && a.GetScaleX() <= 0f) || b.GetScaleX() <= 0f)
        {
            return false;
        }

        if ((a != null && a.IsBlank()) || b.IsBlank())
        {
            return false;
        }

        bool flag = a != null && a.IsCjk();
        bool flag2 = b.IsCjk();
        if (flag && flag2)
        {
            return true;
        }

        if (flag && !flag2)
        {
            return true;
        }

        if (!flag && flag2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Codes above 65535 and surrogate units come back unchanged; others are upper-cased
    /// invariantly, so 'a' gives 'A'.
    /// </summary>
    public int ToUpperCode()
    {
        if (GetCode() <= 65535 && !char.IsSurrogate((char)(GetCode())))
        {
            return char.ToUpperInvariant((char)(GetCode()));
        }

        return GetCode();
    }

    /// <summary>
    /// Codes up to 65535 pass if char.IsWhiteSpace does; otherwise one of two fixed code lists,
    /// split at 4961, decides.
    /// </summary>
    private bool IsSpaceLike()
    {
        if (GetCode() <= 65535 && char.IsWhiteSpace((char)(GetCode())))
        {
            return true;
        }

        int num = GetCode();
        if (num <= 4961)
        {
            switch (num)
            {
                case 32:
                case 160:
                case 4961:
                    return true;
            }
        }
        else
        {
            switch (num)
            {
                case 65792:
                case 65793:
                case 66463:
                case 67871:
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True for 12288 and the inclusive range 8192 to 8202.
    /// </summary>
    private bool IsFixedWidthSpace()
    {
        if (GetCode() != 12288)
        {
            if (GetCode() >= 8192)
            {
                return GetCode() <= 8202;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// True for the inclusive ranges 19968–40959, 13312–19903, 12352–12447, 12448–12543 and
    /// 44032–55215; the first range falls through to the final return.
    /// </summary>
    private bool IsCjk()
    {
        if (GetCode() < 19968 || GetCode() > 40959)
        {
            if (GetCode() >= 13312 && GetCode() <= 19903)
            {
                return true;
            }

            if (GetCode() < 12352 || GetCode() > 12447)
            {
                if (GetCode() >= 12448 && GetCode() <= 12543)
                {
                    return true;
                }

                if (GetCode() >= 44032)
                {
                    return GetCode() <= 55215;
                }

                return false;
            }
        }

        return true;
    }
}
