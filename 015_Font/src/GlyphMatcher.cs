/*
 * Provides the matching steps shared by sequence-matching lookup subtables. MatchSequence walks
 * the current item from a position, passing over glyphs that the class table marks to skip, and
 * runs nested lookups from glyphResolver at the indices named in the definitions. The static
 * MatchesSequence overloads compare a run of glyphs against class ids, glyph ids or an
 * IGlyphSequence, reading forward from the position or backward toward index 0. IsInRange and
 * IsAtEnd keep every read inside the item's bounds.
 */
using Aspose.Font.Glyphs;

/// <summary>
/// Base class for lookup subtables that match glyph sequences.
/// </summary>
internal abstract class GlyphMatcher : SubstitutionBase
{
    protected TableBase classTable;

    internal GlyphResolver glyphResolver;

    protected CMapTable coverage;

    /// <summary>
    /// Implemented by each subtable; position is passed by reference so a match can move it.
    /// </summary>
    public abstract bool Match(FontContext2 context, ref int position);

    internal GlyphMatcher(TableBase classTable, CMapTable coverage, GlyphResolver glyphResolver)
    {
        this.classTable = classTable;
        this.glyphResolver = glyphResolver;
        this.coverage = coverage;
    }

    /// <summary>
    /// Always returns true; the result of the walk is the new position. The definitions are used in
    /// order, and one is applied only when the index equals its first value exactly.
    /// </summary>
    protected bool MatchSequence(FontContext2 context, ref int position, int contextLength, GlyphPair[] definitions)
    {
        int index = 0;
        int i = 0;

        while (index < contextLength && position < context.GetCurrentItem().GetCount())
        {
            // Glyphs matching classTable are passed over without counting toward the context;
            // reaching the end while doing so ends the walk.
            while (GlyphLoader.IsGlyphMatch(context.GetCurrentItem().GetItem(position).GetGlyphId(), context.GetFont().TtfTables.GetGlyphDefinitionTable(), this.classTable))
            {
                position++;
                if (position == context.GetCurrentItem().GetCount())
                {
                    return true;
                }
            }

            bool lookupResult = false;
            int actualPosition = position;
            if (i < definitions.Length && index == definitions[i].GetFirst())
            {
                ChainedLookup tableStep = this.glyphResolver.GetTableStep(this.coverage, definitions[i].GetSecond());
                if (tableStep != null)
                {
                    // The nested lookup may move the position itself, limited to position +
                    // contextLength.
                    lookupResult = tableStep.Execute(context, ref position, position + contextLength);
                }
                i++;
            }

            if (!lookupResult)
            {
                position++;
                index++;
            }
            else
            {
                // After a successful lookup, the index advances by as many glyphs as the lookup
                // consumed, not by one.
                index += position - actualPosition;
            }
        }
        return true;
    }

    internal static bool MatchesSequence(FontContext2 context, int position, ushort[] classes, GlyphIndexTable2 classDefinition, bool isForward)
    {
        if (!IsInRange(context, position, classes.Length, isForward))
        {
            return false;
        }

        for (int i = 0; i < classes.Length; i++)
        {
            // Going backward, element i is compared with the glyph i places before the position.
            GlyphId glyphId = isForward ? context.GetCurrentItem()[position + i].GetGlyphId() : context.GetCurrentItem()[position - i].GetGlyphId();
            int classId = classDefinition.GetGlyphIndex(glyphId);
            if (classes[i] != classId)
            {
                return false;
            }
        }
        return true;
    }

    internal static bool MatchesSequence(FontContext2 context, int position, ushort[] glyphIds, bool isForward)
    {
        if (!IsInRange(context, position, glyphIds.Length, isForward))
        {
            return false;
        }

        for (int i = 0; i < glyphIds.Length; i++)
        {
            GlyphId glyphId = isForward ? context.GetCurrentItem()[position + i].GetGlyphId() : context.GetCurrentItem()[position - i].GetGlyphId();
            GlyphId expected = new GlyphUInt32Id(glyphIds[i]);
            if (!expected.Equals(glyphId))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The skipping overload: glyphs matching skipTable are stepped over and not compared, and
    /// skipped reports whether any were. Without skipGlyphs it falls back to the plain glyph-id
    /// overload.
    /// </summary>
    internal static bool MatchesSequence(FontContext2 context, int position, ushort[] glyphIds, bool isForward, bool skipGlyphs, TableBase skipTable, PackedFlags flags, out bool skipped)
    {
        skipped = false;
        if (!skipGlyphs)
        {
            return MatchesSequence(context, position, glyphIds, isForward);
        }

        int current = position;
        // There is no range check up front, because skipped glyphs make the span unknown; bounds
        // are checked step by step instead.
        if (IsAtEnd(context, current, isForward))
        {
            return false;
        }

        for (int i = 0; i < glyphIds.Length; i++)
        {
            while (GlyphLoader.IsGlyphMatch(context.GetCurrentItem().GetItem(current).GetGlyphId(), context.GetFont().TtfTables.GetGlyphDefinitionTable(), skipTable))
            {
                skipped = true;
                if (isForward)
                {
                    current++;
                }
                else
                {
                    current--;
                }

                if (IsAtEnd(context, current, isForward))
                {
                    return false;
                }
            }

            GlyphId glyphId = context.GetCurrentItem().GetItem(current).GetGlyphId();
            GlyphId expected = new GlyphUInt32Id(glyphIds[i]);
            if (!expected.Equals(glyphId))
            {
                return false;
            }

            if (isForward)
            {
                current++;
            }
            else
            {
                current--;
            }

            if (IsAtEnd(context, current, isForward))
            {
                // Reaching the end is a match only if the element just compared was the last one;
                // otherwise the input ran out too early.
                return i == glyphIds.Length - 1;
            }
        }
        return true;
    }

    private static bool IsInRange(FontContext2 context, int position, int length, bool isForward)
    {
        if (isForward)
        {
            // For example, with 5 glyphs, position 3 and length 2 the last index is 4, which fits.
            return position + length - 1 <= context.GetCurrentItem().GetCount() - 1;
        }

        // Backward, position 1 with length 3 would need index -1, so it fails.
        return position - length + 1 >= 0;
    }

    internal static bool MatchesSequence(FontContext2 context, int position, GlyphMatcher.IGlyphSequence sequence, bool isForward)
    {
        if (!IsInRange(context, position, sequence.GetLength(), isForward))
        {
            return false;
        }

        for (int i = 0; i < sequence.GetLength(); i++)
        {
            GlyphId glyphId = isForward ? context.GetCurrentItem()[position + i].GetGlyphId() : context.GetCurrentItem()[position - i].GetGlyphId();
            if (!sequence.MatchesAt(i, glyphId))
            {
                return false;
            }
        }
        return true;
    }

    private static bool IsAtEnd(FontContext2 context, int position, bool isForward)
    {
        if (isForward)
        {
            return position == context.GetCurrentItem().GetCount();
        }

        // Going backward, the end is one step before index 0.
        return position == -1;
    }

    /// <summary>
    /// Lets a caller decide per index whether a glyph matches, for example by coverage or class.
    /// </summary>
    internal interface IGlyphSequence
    {
        int GetLength();

        bool MatchesAt(int index, GlyphId glyph);
    }
}
