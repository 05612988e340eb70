/// <summary>
/// Matches a glyph group against pair tables and applies the features they point to.
/// </summary>
internal sealed class GroupMatcher : ITokenReader
{
    private ElementCollection3 _collection;
    private RecordBase3 _record;
    private IFeatureLookup _featureLookup;
    private FontTableKind _tableKind;

    internal GroupMatcher(ElementCollection3 collection, RecordBase3 record, FontTableKind tableKind, IFeatureLookup featureLookup)
    {
        _collection = collection;
        _record = record;
        _featureLookup = featureLookup;
        _tableKind = tableKind;
    }

    /// <summary>
    /// Returns false without consuming input when the parent check rejects the value at this
    /// position, or when no pair table matches.
    /// </summary>
    public bool TryRead(LayoutItem5 item, ref int position)
    {
        if (!_collection.GetParent().dhhs(item.GetCurrentItem().gywl(position).egql()))
        {
            return false;
        }

        // The value at this position picks a group index. FindPairTable then tries only the tables
        // stored under that index.
        int groupIndex = _collection.GetContext().gbbx(item.GetCurrentItem().gywl(position).egql());
        PairTable2 table = FindPairTable(item, position, groupIndex);
        if (table == null)
        {
            return false;
        }

        for (int i = 0; i < table.GetPairCount(); i++)
        {
            // Each pair gives an offset from the current position. The feature is applied at that
            // target, bounded by the end of the matched items.
            int target = position + table.GetPair(i).fupt();
            // The exception message is formatted with the pair index and the collection name.
            if (target > item.GetCurrentItem().__n93c9bf27731fdaf226517407())
            {
                throw new BindingException(string.Format(StringDecoder2.GetString(1580480346), i, _collection.GetName()));
            }

            // If a feature is missing, the method returns false. Features from earlier pairs in
            // this loop have already been applied by then.
            IFilterWriter writer = _featureLookup.FindFeature(_tableKind, table.GetPair(i).fupu());
            if (writer == null)
            {
                return false;
            }

            writer.TryAccept(item, ref target, position + table.GetItemCount());
        }

        // Leaves the position on the last matched item. For example, position 4 with 3 items ends
        // at 6.
        position = position + (table.GetItemCount() - 1);
        return true;
    }

    /// <summary>
    /// Returns the first table whose values match the glyphs starting just after the current
    /// position, or null if the index holds no tables or none match.
    /// </summary>
    private PairTable2 FindPairTable(LayoutItem5 item, int position, int groupIndex)
    {
        ItemList19<PairTable2> tables = _collection[groupIndex];
        if (tables == null)
        {
            return null;
        }

        foreach (PairTable2 table in tables.ToArray())
        {
            if (PatternMatcher.MatchGlyphs(item, position + 1, table.GetValues(), _collection.GetContext(), true))
            {
                return table;
            }
        }

        return null;
    }
}
