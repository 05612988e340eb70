/// <summary>
/// Applies the record flags of a header's table to the glyph at a position. This happens only when
/// the header's owner accepts that glyph ID through hio and the header flags are nonzero. On
/// success it advances the position by one; otherwise it returns false and leaves the position
/// alone.
/// </summary>
internal sealed class SequenceGlyphMapper : SubstitutionBase
{
    private ObjectHeader header;

    private TableBase table;

    internal SequenceGlyphMapper(ObjectHeader objectHeader, TableBase tableBase)
    {
        header = objectHeader;
        table = tableBase;
    }

    public bool TryApply(FontContext2 context, ref int position)
    {
        bool notCovered = !header.GetOwner().hio(context.GetCurrentItem().dlx(position).GlyphId());
        if (notCovered)
        {
            return false;
        }
        bool hasNoFlags = header.GetFlags() == 0;
        if (hasNoFlags)
        {
            return false;
        }
        GlyphLoader.ApplyRecordFlags(header.GetTable(), context.GetCurrentItem().dlx(position).GlyphData(), context);
        position++;
        return true;
    }
}
