/// <summary>
/// Performs a simplified bidirectional layout of a string: each char gets a class from its
/// code-point range, classes are resolved to left-to-right or right-to-left, and runs of equal
/// direction become segments at level 0 or 1. Analyze returns a FontOwner with the base direction
/// and these segments. Reorder takes that result with the same text, orders the segments through
/// ReverseRuns and appends each one, reversing and bracket-mirroring segments according to their
/// direction.
/// </summary>
internal static class SingleSegmentParser
{
    public static FontOwner Analyze(string text)
    {
        FontOwner analysis = new FontOwner();
        // The base direction is set even for empty text; Analyze(null) fails here with
        // ArgumentNullException.
        analysis.Source = GetBaseDirection(text);

        // Empty text leaves Stages empty, which Reorder treats as nothing to reorder.
        if (text.Length == 0)
            return analysis;

        BidiClass[] types = ClassifyAll(text);
        BuildSegments(ResolveDirections(text, types, analysis.Source), analysis.Stages);
        return analysis;
    }

    public static string Reorder(string text, FontOwner analysis)
    {
        if (text == null) throw new System.ArgumentNullException(StringDecoder.GetString(1905192137));
        if (analysis == null) throw new System.ArgumentNullException(StringDecoder.GetString(1905192148));
        // Segments index into text by Start and Length, so analysis must come from this same
        // string.
        if (analysis.Stages.Count == 0) return text;

        System.Text.StringBuilder reversed =
            new System.Text.StringBuilder(text.Length);
        System.Collections.Generic.List<FontDescriptor2> sorted =
            ReverseRuns(analysis.Stages);

        int i;
        for (i = 0; i < sorted.Count; i++)
            AppendSegment(text, sorted[i], reversed);
        return reversed.ToString();
    }

    /// <summary>
    /// Reverses every maximal run of segments at or above each level, from the highest level down
    /// to the lowest odd level. Example: A,B,C,D at levels 0,1,1,0 become A,C,B,D.
    /// </summary>
    public static System.Collections.Generic.List<FontDescriptor2> ReverseRuns(System.Collections.Generic.List<FontDescriptor2> segments)
    {
        if (segments == null) throw new System.ArgumentNullException(StringDecoder.GetString(1905192163));
        // Works on a copy, so the caller's segment order is kept.
        System.Collections.Generic.List<FontDescriptor2> sorted =
            new System.Collections.Generic.List<FontDescriptor2>(segments);
        if (sorted.Count <= 1) return sorted;

        int maxLevel = 0;
        int minLevel = int.MaxValue;
        int i;
        for (i = 0; i < sorted.Count; i++)
        {
            if (sorted[i].Level > maxLevel) maxLevel = sorted[i].Level;
            if (sorted[i].Level < minLevel) minLevel = sorted[i].Level;
        }

        int level;
        // minLevel | 1 raises the lower bound to an odd level: with levels 0 and 1 only level-1
        // runs are reversed, and level-0 segments keep their places.
        for (level = maxLevel; level >= (minLevel | 1); level--)
        {
            i = 0;
            while (i < sorted.Count)
            {
                if (sorted[i].Level >= level)
                {
                    int runStart = i;
                    while (i < sorted.Count && sorted[i].Level >= level)
                        i++;
                    int runEnd = i - 1;
                    ReverseRange(sorted, runStart, runEnd);
                }
                else
                {
                    i++;
                }
            }
        }

        return sorted;
    }

    public static TextDirection GetBaseDirection(string text)
    {
        if (text == null) throw new System.ArgumentNullException(StringDecoder.GetString(1905192174));

        // Returns the direction of the first strong letter; digits, spaces and punctuation are
        // skipped, and text with no such letter counts as left-to-right. Example: "12 ab" gives
        // LeftToRight from 'a'.
        for (int i = 0; i < text.Length; i++)
        {
            BidiClass charType = Classify(text[i]);
            if (charType == BidiClass.RTL || charType == BidiClass.AL)
            {
                return TextDirection.RightToLeft;
            }

            if (charType == BidiClass.LTR)
            {
                return TextDirection.LeftToRight;
            }
        }

        return TextDirection.LeftToRight;
    }

    private static BidiClass[] ClassifyAll(string text)
    {
        BidiClass[] types = new BidiClass[text.Length];
        for (int i = 0; i < text.Length; i++)
            types[i] = Classify(text[i]);
        return types;
    }

    private static TextDirection[] ResolveDirections(string text, BidiClass[] types, TextDirection paraDir)
    {
        TextDirection[] resolved = new TextDirection[text.Length];
        // First pass: letters set their own direction, EN and AN digits resolve to left-to-right,
        // and every other class copies the last direction seen, starting from the paragraph
        // direction.
        TextDirection last = paraDir;
        for (int i = 0; i < text.Length; i++)
        {
            switch (types[i])
            {
                case BidiClass.RTL:
                case BidiClass.AL:
                    resolved[i] = TextDirection.RightToLeft;
                    last = TextDirection.RightToLeft;
                    break;
                case BidiClass.LTR:
                case BidiClass.EN:
                case BidiClass.AN:
                    resolved[i] = TextDirection.LeftToRight;
                    last = TextDirection.LeftToRight;
                    break;
                default:
                    resolved[i] = last;
                    break;
            }
        }

        // Second pass for ON chars: they take the direction of the nearest strong neighbours when
        // both agree, else the paragraph direction. Strong entries never change here, so scan
        // order does not matter. Example: LTR, space, RTL in a right-to-left paragraph makes the
        // space right-to-left.
        for (int i = 0; i < text.Length; i++)
        {
            if (types[i] == BidiClass.ON)
            {
                TextDirection prevR = FindPreviousStrong(types, resolved, i, paraDir);
                TextDirection nextR = FindNextStrong(types, resolved, i, paraDir);
                if (prevR == nextR)
                    resolved[i] = prevR;
                else
                    resolved[i] = paraDir;
            }
        }

        return resolved;
    }

    /// <summary>
    /// Nearest strong class before index; EN and AN count as strong and give their resolved
    /// left-to-right. None found yields fallback.
    /// </summary>
    private static TextDirection FindPreviousStrong(BidiClass[] types, TextDirection[] resolved, int index, TextDirection fallback)
    {
        for (int i = index - 1; i >= 0; i--)
            if (IsStrong(types[i])) return resolved[i];
        return fallback;
    }

    /// <summary>
    /// Same search forward to the end of the text.
    /// </summary>
    private static TextDirection FindNextStrong(BidiClass[] types, TextDirection[] resolved, int index, TextDirection fallback)
    {
        for (int i = index + 1; i < types.Length; i++)
            if (IsStrong(types[i])) return resolved[i];
        return fallback;
    }

    private static bool IsStrong(BidiClass type)
    {
        return type == BidiClass.LTR
            || type == BidiClass.RTL
            || type == BidiClass.AL
            || type == BidiClass.EN
            || type == BidiClass.AN;
    }

    private static void BuildSegments(
        TextDirection[] resolved,
        System.Collections.Generic.List<FontDescriptor2> segments)
    {
        if (resolved.Length == 0) return;

        int wordIndex = 0;
        TextDirection currentDir = resolved[0];

        // A new segment starts at each change of resolved direction, at level 1 for right-to-left
        // and 0 otherwise. Example: L L R R L gives segments (0,2), (2,2) and (4,1) at levels 0, 1
        // and 0.
        for (int i = 1; i < resolved.Length; i++)
        {
            if (resolved[i] != currentDir)
            {
                FontDescriptor2 wordSpan = new FontDescriptor2
                {
                    Start = wordIndex,
                    Length = i - wordIndex,
                    Source = currentDir,
                    Level = currentDir == TextDirection.RightToLeft ? 1 : 0
                };
                segments.Add(wordSpan);
                wordIndex = i;
                currentDir = resolved[i];
            }
        }

        // The last run is closed after the loop, so a uniform string gives one segment.
        FontDescriptor2 lastSpan = new FontDescriptor2
        {
            Start = wordIndex,
            Length = resolved.Length - wordIndex,
            Source = currentDir,
            Level = currentDir == TextDirection.RightToLeft ? 1 : 0
        };
        segments.Add(lastSpan);
    }

    private static void AppendSegment(string text, FontDescriptor2 segment, System.Text.StringBuilder result)
    {
        // Segments whose direction is the enum's zero value are copied unchanged; others are
        // written from last char to first with brackets swapped, so "(ab)" becomes "(ba)".
        if (segment.Source == 0)
        {
            result.Append(text, segment.Start, segment.Length);
        }
        else
        {
            for (int i = segment.Start + segment.Length - 1; i >= segment.Start; i--)
            {
                result.Append(MirrorChar(text[i]));
            }
        }
    }

    private static void ReverseRange(System.Collections.Generic.List<FontDescriptor2> sorted, int start, int end)
    {
        // Swaps inward from both ends of the inclusive range; a one-element range is left
        // unchanged.
        for (; start < end; end--)
        {
            FontDescriptor2 temp = sorted[start];
            sorted[start] = sorted[end];
            sorted[end] = temp;
            start++;
        }
    }

    private static char MirrorChar(char c)
    {
        // Only these four bracket pairs are mirrored; every other char comes back unchanged.
        switch (c)
        {
            case '(':
                return ')';
            case ')':
                return '(';
            case '<':
                return '>';
            case '>':
                return '<';
            case '[':
                return ']';
            case ']':
                return '[';
            case '{':
                return '}';
            case '}':
                return '{';
            default:
                return c;
        }
    }

    /// <summary>
    /// Covers every printable ASCII char that is neither a letter, a digit nor a space; Classify
    /// treats them as neutral ON.
    /// </summary>
    private static bool IsAsciiPunctuation(char c)
    {
        switch (c)
        {
            case '!':
            case '"':
            case '#':
            case '$':
            case '%':
            case '&':
            case '\'':
            case '(':
            case ')':
            case '*':
            case '+':
            case ',':
            case '-':
            case '.':
            case '/':
            case ':':
            case ';':
            case '<':
            case '=':
            case '>':
            case '?':
            case '@':
            case '[':
            case '\\':
            case ']':
            case '^':
            case '_':
            case '`':
            case '{':
            case '|':
            case '}':
            case '~':
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Both bounds are inclusive.
    /// </summary>
    private static bool InRange(char c, int lo, int hi)
    {
        if (c >= lo)
        {
            return c <= hi;
        }

        return false;
    }

    private static BidiClass Classify(char c)
    {
        // These ranges are tested before the generic letter test, so their letters become AL; two
        // ten-code-point subranges inside them are AN instead.
        if (InRange(c, 1536, 1791) || InRange(c, 1872, 1919) || InRange(c, 2208, 2303) ||
            InRange(c, 64336, 65023) || InRange(c, 65136, 65279))
        {
            if (InRange(c, 1632, 1641) || InRange(c, 1776, 1785))
            {
                return BidiClass.AN;
            }

            return BidiClass.AL;
        }

        // These ranges are RTL.
        if (InRange(c, 1424, 1535) || InRange(c, 1984, 2207))
        {
            return BidiClass.RTL;
        }

        // Only ASCII digits are EN; digits of other scripts outside the ranges above are not
        // letters and end as ON.
        if (c >= '0' && c <= '9')
        {
            return BidiClass.EN;
        }

        if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
        {
            return BidiClass.LTR;
        }

        if (char.IsWhiteSpace(c) || IsAsciiPunctuation(c))
        {
            return BidiClass.ON;
        }

        // Any other letter is LTR; a lone surrogate char is not a letter and ends as ON.
        if (char.IsLetter(c))
        {
            return BidiClass.LTR;
        }

        return BidiClass.ON;
    }
}
