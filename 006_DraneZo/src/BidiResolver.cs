/*
 * Computes an embedding level for each character following the Unicode bidirectional algorithm.
 * InsertMarkers first adds a marker after each supplementary code, and GetTypes maps every code to
 * a type through CharacterWidthTable2.GetCharWidth. ResolveExplicitLevels then tracks embeddings
 * and overrides on a stack, producing levels that carry OverrideFlag. Those levels with the flag
 * cleared seed the output array. ResolveRuns splits the text into runs of equal level and, for
 * each run, mutates a shared type array through the weak, neutral and implicit passes in that
 * order. ApplyLineRules may then reset separators and trailing whitespace against the untouched
 * original types.
 */
using System;

/// <summary>
/// Resolves the embedding levels of a text following the Unicode bidirectional algorithm.
/// </summary>
internal sealed class BidiResolver : FunctionBase
{
    /// <summary>
    /// Type codes are compared against the values GetCharWidth returns. IsNeutral relies on B
    /// through ON being the contiguous range 16 to 19, and IsRightToLeft relies on R through PDF
    /// being 4 to 8.
    /// </summary>
    private const int L = 1;
    private const int LRE = 2;
    private const int LRO = 3;
    private const int R = 4;
    private const int AL = 5;
    private const int RLE = 6;
    private const int RLO = 7;
    private const int PDF = 8;
    private const int EN = 9;
    private const int ES = 10;
    private const int ET = 11;
    private const int AN = 12;
    private const int CS = 13;
    private const int NSM = 14;
    private const int BN = 15;
    private const int B = 16;
    private const int S = 17;
    private const int WS = 18;
    private const int ON = 19;
    /// <summary>
    /// MarkerType (20) lies outside every range tested below, so a marker counts as neither
    /// neutral, strong nor removed. Marker (-1) is the code InsertMarkers writes after a
    /// supplementary character.
    /// </summary>
    private const int MarkerType = 20;
    private const int Marker = -1;
    /// <summary>
    /// This bit is OR-ed into explicit levels to mark an override. It sits above any level the 62
    /// cap allows, so StripOverride recovers the numeric level by clearing it.
    /// </summary>
    private const int OverrideFlag = 128;
    /// <summary>
    /// Codes with any of bits 16 to 23 set, such as 0x10000, count as supplementary.
    /// </summary>
    private const int SupplementaryMask = 0xFF0000;

    /// <summary>
    /// Resolves the embedding levels of a text.
    /// </summary>
    /// <param name="codes">Character codes of the text.</param>
    /// <param name="baseLevel">Base embedding level.</param>
    /// <returns>The resolved level of each character.</returns>
    public static int[] ResolveLevels(int[] codes, int baseLevel)
    {
        bool hasRightToLeft;
        // Markers are inserted before typing, so the returned levels are indexed by the expanded
        // text. That array is longer than codes by one entry per supplementary character.
        int[] text = InsertMarkers(codes, out hasRightToLeft);
        int[] levels = new int[text.Length];
        int[] types = GetTypes(text);
        // Passing false leaves separators and trailing whitespace at their run-resolved levels.
        return ResolveLevels(text, types, baseLevel, levels, false);
    }

    /// <summary>
    /// Works on a copy of initialTypes, so the caller's array stays as given and ApplyLineRules
    /// still sees the original explicit codes. levels must have the same length as the types, and
    /// it receives the result. The order matters: explicit levels first, then per-run resolution
    /// over override-free levels, then line rules.
    /// </summary>
    public static int[] ResolveLevels(int[] text, int[] initialTypes, int baseLevel, int[] levels, bool applyLineRules)
    {
        int[] types = CopyTypes(initialTypes);
        int[] explicitLevels = new int[levels.Length];
        ResolveExplicitLevels(types, baseLevel, explicitLevels);
        // StripOverrides fills levels with the explicit levels minus OverrideFlag and returns that
        // same array, which ResolveRuns then raises in place.
        ResolveRuns(types, baseLevel, explicitLevels, StripOverrides(explicitLevels, levels));
        if (applyLineRules)
        {
            ApplyLineRules(initialTypes, baseLevel, levels);
        }
        return levels;
    }

    private static int[] CopyTypes(int[] types)
    {
        int[] copy = new int[types.Length];
        Array.Copy(types, 0, copy, 0, copy.Length);
        return copy;
    }

    private static void ResolveExplicitLevels(int[] types, int baseLevel, int[] levels)
    {
        // Holds saved levels for nested embeddings. Each push raises the level by at least 1 and
        // no new level reaches 62, so for a non-negative base level the depth stays within 61
        // entries.
        int[] stack = new int[61];
        int depth = 0;
        int level = baseLevel;
        for (int i = 0; i < types.Length; i++)
        {
            int type = types[i];
            int resolved;
            switch (type)
            {
                case LRE:
                case LRO:
                case RLE:
                case RLO:
                    int next;
                    // RLE and RLO move to the next odd level, and LRE and LRO to the next even
                    // one, ignoring the override bit. From 0, RLE gives (0+1)|1 = 1 and LRE gives
                    // (0+2)&~1 = 2; from 1, LRE gives (1+2)&~1 = 2.
                    if (type == RLE || type == RLO)
                        next = ((level & ~OverrideFlag) + 1) | 1;
                    else
                        next = ((level & ~OverrideFlag) + 2) & ~1;
                    // A level of 62 or more is not entered: nothing is pushed, and the current
                    // level keeps its override state.
                    if (next < 62)
                    {
                        stack[depth++] = level;
                        if (type == LRO || type == RLO)
                            level = next | OverrideFlag;
                        else
                            level = next & ~OverrideFlag;
                    }
                    resolved = level;
                    break;
                case PDF:
                    // PDF takes the level it closes, then restores the saved one; with an empty
                    // stack the level is left unchanged.
                    resolved = level;
                    if (depth > 0)
                        level = stack[--depth];
                    break;
                case B:
                    // A paragraph separator drops every open embedding and returns to the base
                    // level.
                    resolved = level = baseLevel;
                    depth = 0;
                    break;
                default:
                    resolved = level;
                    break;
            }

            // Explicit codes become BN so later passes skip them. Under an override, every other
            // non-BN character is forced to the type implied by the level's parity; for example,
            // 129 (level 1 with OverrideFlag) gives R.
            if (type == LRE || type == LRO || type == RLE || type == RLO || type == PDF)
                types[i] = BN;
            else if (type != BN && (resolved & OverrideFlag) != 0)
                types[i] = DirectionOfLevel(resolved);
            // The stored level keeps OverrideFlag; later steps strip it wherever they need the
            // numeric level.
            levels[i] = resolved;
        }
    }

    private static int DirectionOfLevel(int level)
    {
        return (level & 1) != 0 ? R : L;
    }

    private static int StripOverride(int level)
    {
        return level & ~OverrideFlag;
    }

    private static int[] StripOverrides(int[] levels, int[] result)
    {
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = StripOverride(levels[i]);
        }
        return result;
    }

    /// <summary>
    /// Walks the text in runs of equal level, where a stretch made only of BN at a different level
    /// does not end the run. For example, with levels 0,0,1,0 and BN at index 2, all four
    /// characters form one run. Each run passes its level on to the next run as previousLevel.
    /// </summary>
    private static void ResolveRuns(int[] types, int baseLevel, int[] explicitLevels, int[] levels)
    {
        // Both checks reject arrays of unequal length before they are indexed together.
        if (levels.Length != types.Length)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580271925));
        }
        if (levels.Length != explicitLevels.Length)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580272117));
        }
        int count = explicitLevels.Length;
        int previousLevel = baseLevel;
        int start = 0;
        while (start < count)
        {
            int end = start;
            // The run's level comes from the first character outside any all-BN stretch, or from
            // previousLevel if only such stretches remain.
            int level = FirstRunLevel(types, explicitLevels, start, previousLevel);
            while (end < count)
            {
                // A different level ends the run unless the equal-level stretch starting here is
                // entirely BN, in which case the whole stretch is absorbed.
                if (levels[end] != level)
                {
                    if (!IsRemovedRun(types, explicitLevels, end))
                        break;
                    end += RunLength(explicitLevels, end);
                }
                else
                {
                    end++;
                }
            }
            previousLevel = ResolveLevelRun(types, baseLevel, explicitLevels, levels, start, end, level, previousLevel);
            start = end;
        }
    }

    private static int FirstRunLevel(int[] types, int[] levels, int start, int defaultLevel)
    {
        int i = start;
        while (i < types.Length && IsRemovedRun(types, levels, i))
        {
            i += RunLength(levels, i);
        }
        if (i < types.Length)
            return StripOverride(levels[i]);
        return defaultLevel;
    }

    /// <summary>
    /// Counts consecutive entries from index whose override-free level matches the one at index.
    /// The result is at least 1 for any index inside the array.
    /// </summary>
    private static int RunLength(int[] levels, int index)
    {
        int length = 0;
        int level = StripOverride(levels[index]);
        for (int i = index; i < levels.Length; i++)
        {
            if (StripOverride(levels[i]) != level)
                break;
            length++;
        }
        return length;
    }

    /// <summary>
    /// True when the equal-level stretch at index holds only BN, because the BN count from index
    /// reaches the stretch length.
    /// </summary>
    private static bool IsRemovedRun(int[] types, int[] levels, int index)
    {
        int length = RunLength(levels, index);
        return length > 0 && CountRemoved(types, index) >= length;
    }

    private static int CountRemoved(int[] types, int index)
    {
        int count = 0;
        for (int i = index; i < types.Length; i++)
        {
            if (types[i] != BN)
                break;
            count++;
        }
        return count;
    }

    private static int ResolveLevelRun(int[] types, int baseLevel, int[] explicitLevels, int[] levels, int start, int end, int level, int previousLevel)
    {
        // sor takes the parity of the higher of the previous level and this run's level. For
        // example, previous 0 and current 1 gives 1, so sor is R.
        int sor = DirectionOfLevel(MaxLevel(previousLevel, level));
        int eorLevel = -1;
        // eor uses the higher of this level and the level of the next non-BN character after the
        // run. If the run reaches the end of the text, or only BN follows, the base level is used
        // instead.
        if (end == types.Length)
        {
            eorLevel = MaxLevel(level, baseLevel);
        }
        else
        {
            for (int i = end; i < types.Length; i++)
            {
                if (types[i] != BN)
                {
                    eorLevel = MaxLevel(level, levels[i]);
                    break;
                }
            }
            if (eorLevel < 0)
            {
                eorLevel = MaxLevel(level, baseLevel);
            }
        }
        int eor = DirectionOfLevel(eorLevel);
        ResolveWeakTypes(types, explicitLevels, levels, start, end, level, sor, eor);
        ResolveNeutralTypes(types, explicitLevels, levels, start, end, level, sor, eor);
        ResolveImplicitLevels(types, explicitLevels, levels, start, end, level, sor, eor);
        // A run made only of removed types passes on the previous level instead of its own, so it
        // does not decide sor for the next run.
        if (!AllRemovedByX9(types, start, end))
            return level;
        return previousLevel;
    }

    private static void ResolveWeakTypes(int[] types, int[] explicitLevels, int[] levels, int start, int end, int level, int sor, int eor)
    {
        // NSM takes the type before it, or sor at the start of the run; BN is passed over without
        // updating that type.
        int previous = sor;
        for (int i = start; i < end; i++)
        {
            int type = types[i];
            if (type == NSM)
                types[i] = previous;
            else if (type != BN)
                previous = type;
        }

        // EN whose nearest preceding L, R or AL is AL becomes AN. Only strong types update the
        // tracker, so numbers in between do not reset it.
        int lastStrong = sor;
        for (int i = start; i < end; i++)
        {
            int type = types[i];
            if (type == EN)
            {
                if (lastStrong == AL)
                    types[i] = AN;
            }
            else if (IsStrong(type))
            {
                lastStrong = type;
            }
        }

        // AL is folded into R only after the EN check above has used it.
        for (int i = start; i < end; i++)
        {
            if (types[i] == AL)
                types[i] = R;
        }

        // ES between two EN becomes EN, and CS between two EN or two AN takes that type. The
        // lookahead skips BN and falls back to eor at the end of the run.
        previous = sor;
        for (int i = start; i < end; i++)
        {
            int type = types[i];
            if (type == ES)
            {
                int next = eor;
                for (int j = i + 1; j < end; j++)
                {
                    if ((type = types[j]) != BN)
                    {
                        next = type;
                        break;
                    }
                }
                if (previous == EN && next == EN)
                    types[i] = EN;
            }
            else if (type == CS)
            {
                int next = eor;
                for (int j = i + 1; j < end; j++)
                {
                    if ((type = types[j]) != BN)
                    {
                        next = type;
                        break;
                    }
                }
                if (previous == EN && next == EN)
                    types[i] = EN;
                else if (previous == AN && next == AN)
                    types[i] = AN;
            }
            if (type != BN)
                previous = type;
        }

        // A sequence of ET touching EN on either side becomes EN. For example, in EN ET ET,
        // previous is EN, so both ET become EN; the lookahead skips BN and further ET.
        previous = sor;
        for (int i = start; i < end; i++)
        {
            int type = types[i];
            if (type == ET)
            {
                int next = eor;
                for (int j = i + 1; j < end; j++)
                {
                    int following = types[j];
                    if (following != BN && following != ET)
                    {
                        next = following;
                        break;
                    }
                }
                if (previous == EN || next == EN)
                    types[i] = EN;
            }
            else if (type != BN && type != ET)
            {
                previous = type;
            }
        }

        // Separators and terminators still unresolved become ON, and the BN directly around them
        // take ON too.
        for (int i = start; i < end; i++)
        {
            int type = types[i];
            if (type == ET || type == ES || type == CS)
            {
                types[i] = ON;
                AssignRemoved(types, start, end, i, ON);
            }
        }

        // EN whose last preceding L or R, or sor when there is none, is L becomes L.
        previous = sor;
        for (int i = start; i < end; i++)
        {
            int type = types[i];
            if (type == EN)
            {
                if (previous == L)
                    types[i] = L;
            }
            else if (type == L || type == R)
            {
                previous = type;
            }
        }
    }

    private static void ResolveNeutralTypes(int[] types, int[] explicitLevels, int[] levels, int start, int end, int level, int sor, int eor)
    {
        // A neutral whose nearest strong neighbours agree takes that direction, with EN and AN
        // counting as R on both sides. The lookahead skips neutrals and removed types and stops at
        // anything else.
        int previous = sor;
        for (int i = start; i < end; i++)
        {
            int type = types[i];
            if (IsNeutral(type))
            {
                int next = eor;
                // When whitespace is the last character of the run (and not at index 0), its
                // following direction comes from the character before it instead of eor.
                if (i + 1 == end && i > 0)
                {
                    if (types[i] == WS)
                    {
                        type = types[i - 1];
                        if (type == L || type == R)
                            next = type;
                        else if (type == AN || type == EN)
                            next = R;
                    }
                }
                for (int j = i + 1; j < end; j++)
                {
                    type = types[j];
                    if (type == L || type == R)
                    {
                        next = type;
                        break;
                    }
                    if (type == AN || type == EN)
                    {
                        next = R;
                        break;
                    }
                    if (!IsNeutral(type) && !IsRemovedByX9(type))
                        break;
                }
                // When the two neighbours differ, the neutral is left for the second pass below.
                if (previous == next)
                {
                    types[i] = previous;
                    AssignRemoved(types, start, end, i, previous);
                }
            }
            else if (type == L || type == R)
            {
                previous = type;
            }
            else if (type == AN || type == EN)
            {
                previous = R;
            }
        }

        // Remaining neutrals take the direction given by the parity of their own explicit level,
        // and adjacent BN follow them.
        for (int i = start; i < end; i++)
        {
            if (IsNeutral(types[i]))
            {
                int direction = DirectionOfLevel(StripOverride(explicitLevels[i]));
                types[i] = direction;
                AssignRemoved(types, start, end, i, direction);
            }
        }
    }

    /// <summary>
    /// Copies a type from index onto the BN characters directly before and after it, staying inside
    /// the run; an index outside the run throws.
    /// </summary>
    private static void AssignRemoved(int[] types, int start, int end, int index, int type)
    {
        if (index < start || index >= end)
        {
            throw new ArgumentException();
        }
        for (int i = index - 1; i >= start; i--)
        {
            if (types[i] != BN)
                break;
            types[i] = type;
        }
        for (int i = index + 1; i < end; i++)
        {
            if (types[i] != BN)
                break;
            types[i] = type;
        }
    }

    /// <summary>
    /// Raises each level according to its resolved type. On an even level, R adds 1 and AN or EN
    /// add 2; on an odd level, L, EN and AN add 1. For example, EN at level 0 becomes 2, and L at
    /// level 1 becomes 2.
    /// </summary>
    private static void ResolveImplicitLevels(int[] types, int[] explicitLevels, int[] levels, int start, int end, int level, int sor, int eor)
    {
        for (int i = start; i < end; i++)
        {
            int type = types[i];
            int current = levels[i];
            int increase = 0;
            if ((current & 1) == 0)
            {
                if (type == R)
                    increase = 1;
                else if (type == AN)
                    increase = 2;
                else if (type == EN)
                    increase = 2;
            }
            else if (type == L)
            {
                increase = 1;
            }
            else if (type == EN)
            {
                increase = 1;
            }
            else if (type == AN)
            {
                increase = 1;
            }
            levels[i] = current + increase;
        }
    }

    /// <summary>
    /// Uses the original types, so explicit codes still read as removed here and changes made by
    /// the run passes are not seen.
    /// </summary>
    private static void ApplyLineRules(int[] types, int baseLevel, int[] levels)
    {
        for (int i = 0; i < types.Length; i++)
        {
            int type = types[i];
            // Segment and paragraph separators return to the base level along with any whitespace
            // directly before them. Removed types in between are passed over without ending the
            // backward scan.
            if (type == S || type == B)
            {
                levels[i] = baseLevel;
                for (int j = i - 1; j >= 0; j--)
                {
                    int previous = types[j];
                    if (!IsRemovedByX9(previous))
                    {
                        if (previous != WS)
                            break;
                        levels[j] = baseLevel;
                    }
                }
            }
        }

        // Trailing whitespace at the end of the text also returns to the base level, again passing
        // over removed types.
        for (int i = types.Length; i > 0; i--)
        {
            int index = i - 1;
            int type = types[index];
            if (!IsRemovedByX9(type))
            {
                if (type != WS)
                    break;
                levels[index] = baseLevel;
            }
        }

        // Removed characters finally copy the level of the character before them. The scan runs
        // left to right, so a chain of them inherits one level, and one at index 0 takes the base
        // level.
        for (int i = 0; i < types.Length; i++)
        {
            if (IsRemovedByX9(types[i]))
            {
                if (i == 0)
                    levels[i] = baseLevel;
                else
                    levels[i] = levels[i - 1];
            }
        }
    }

    private static bool IsStrong(int type)
    {
        return type == L || type == R || type == AL;
    }

    private static bool IsNeutral(int type)
    {
        return type >= B && type <= ON;
    }

    private static bool IsRemovedByX9(int type)
    {
        return type == LRE || type == LRO || type == RLE || type == RLO || type == PDF || type == BN;
    }

    private static bool AllRemovedByX9(int[] types, int start, int end)
    {
        for (int i = start; i < end; i++)
        {
            if (!IsRemovedByX9(types[i]))
                return false;
        }
        return true;
    }

    private static int MaxLevel(int first, int second)
    {
        return first <= second ? second : first;
    }

    private static int[] GetTypes(int[] text)
    {
        int[] types = new int[text.Length];
        for (int i = 0; i < text.Length; i++)
        {
            int type;
            // Markers, which are negative codes, get MarkerType instead of a table lookup.
            if (text[i] >= 0)
                type = CharacterWidthTable2.GetCharWidth(text[i]);
            else
                type = MarkerType;
            types[i] = type;
        }
        return types;
    }

    /// <summary>
    /// Inserts a marker after each supplementary character and tells whether the text holds right-to-left characters.
    /// </summary>
    public static int[] InsertMarkers(int[] text, out bool hasRightToLeft)
    {
        // Supplementary codes are counted first so the result array can be sized exactly.
        int supplementaryCount = 0;
        foreach (int code in text)
        {
            if ((code & SupplementaryMask) != 0)
                supplementaryCount++;
        }

        int[] result = new int[text.Length + supplementaryCount];
        hasRightToLeft = false;
        int index = 0;
        for (int i = 0; i < text.Length; i++)
        {
            int code = text[i];
            // The flag is set by the first code whose type is R, AL, RLE, RLO, PDF or AN.
            if (!hasRightToLeft && IsRightToLeft(code))
                hasRightToLeft = true;
            result[index++] = code;
            // For example, [0x41, 0x10000] becomes [0x41, 0x10000, -1].
            if ((code & SupplementaryMask) != 0)
                result[index++] = Marker;
        }
        return result;
    }

    private static bool IsRightToLeft(int code)
    {
        int type = CharacterWidthTable2.GetCharWidth(code);
        return (type >= R && type <= PDF) || type == AN;
    }
}
