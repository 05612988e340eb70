// ReSharper disable once CheckNamespace
internal sealed class ContextualMatcher : ITokenReader
{
    private RecordEntry2 entry;

    private RecordBase3 record;

    internal ContextualMatcher(RecordEntry2 a, RecordBase3 b)
    {
        entry = a;
        record = b;
    }

    public bool TryRead(LayoutItem5 a, ref int b)
    {
        // A result of -1 from dhht for the glyph at b ends the match with false before any
        // scanning.
        if (entry.GetOwner().dhht(a.GetCurrentItem().gywl(b).egql()) == -1)
            return false;
        int num = b;
        // Moves num past each following glyph for which ShouldApplyLookup returns true; reaching
        // the item count leaves no second glyph, and the match fails.
        do
        {
            num++;
            if (num == a.GetCurrentItem().__n93c9bf27731fdaf226517407())
                return false;
        } while (GlyphShaping.ShouldApplyLookup(a.GetCurrentItem().gywl(num).egql(), a.GetSource().__ndb064bcc0e5abdf50b6df8d6().edco(), record));
        // A missing class for the first glyph throws BindingException, while a missing class for
        // the second glyph only returns false.
        int num2 = entry.GetFirstChild().gbbx(a.GetCurrentItem().gywl(b).egql());
        if (num2 == -1)
            throw new BindingException(string.Format(StringDecoder2.GetString(1580479934), a.GetCurrentItem().gywl(b).egql()));
        int num3 = entry.GetSecondChild().gbbx(a.GetCurrentItem().gywl(num).egql());
        if (num3 == -1)
            return false;
        // Both class indexes are checked against the entry's bounds before Apply uses them to
        // index the item table.
        if (num2 >= entry.GetStartIndex() || num3 >= entry.GetEndIndex())
            return false;
        return Apply(a, ref b, num2, num3, num);
    }

    /// <summary>
    /// Applies each value record whose flag or kind is nonzero. The first is applied to the glyph
    /// at the first position, the second to the second glyph.
    /// </summary>
    private bool Apply(LayoutItem5 a, ref int b, int c, int d, int e)
    {
        bool flag = false;
        ItemPair2 pair = entry.GetItems()[c].gbcd()[d];
        if (entry.GetFlags() != 0)
        {
            GlyphShaping.ApplyValueRecord(pair.GetFirst(), a.GetCurrentItem().gywl(b).egqm(), a);
            if (!flag)
                flag = true;
        }

        if (entry.GetKind() != 0)
        {
            GlyphShaping.ApplyValueRecord(pair.GetSecond(), a.GetCurrentItem().gywl(e).egqm(), a);
            if (!flag)
                flag = true;
            e++;
        }

        // b ends on the second glyph, or one past it when that glyph's record was applied; for
        // glyphs at 3 and 4, b becomes 4 or 5.
        b = e;
        return flag;
    }
}
