/// <summary>
/// Consumes one item at the given position when the entry's owner has the glyph there and the entry
/// index is non-zero. On success it applies the value record to the item and advances position by
/// one.
/// </summary>
internal sealed class ItemMatchRule : ITokenReader
{
    private IndexedEntry2 entry;

    private RecordBase3 record;

    internal ItemMatchRule(IndexedEntry2 entry, RecordBase3 record)
    {
        this.entry = entry;
        this.record = record;
    }

    public bool TryRead(LayoutItem5 item, ref int position)
    {
        if (!entry.GetOwner().HasGlyph(item.GetCurrentItem().gywl(position).egql()))
        {
            return false;
        }
        // Index 0 rejects even when the glyph matches, and position is untouched on either
        // rejection.
        if (entry.GetIndex() == 0)
        {
            return false;
        }
        GlyphShaping.ApplyValueRecord(entry.GetContext(), item.GetCurrentItem().gywl(position).egqm(), item);
        position++;
        return true;
    }
}
