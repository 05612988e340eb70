/// <summary>
/// Resolves a composite glyph record into lookups and runs them until one matches. Each of the
/// three interface entry points wraps one way of calling a ChainedLookup in a MatchHandler and
/// hands it to Resolve, which walks the entries of _glyph, skips those with no next item or whose
/// next item is an OffsetPatch, builds a record from each remaining one and asks _mapper for a
/// fallback lookup using _cmap and _index. The first lookup whose call returns true stops the walk.
/// </summary>
internal sealed class FontResolver : ChainedLookup, SubstitutionBase
{
    private CompositeGlyphRecord _glyph;
    private CMapTable _cmap;
    private CharacterMapper _mapper;
    private int _index;

    public FontResolver(CompositeGlyphRecord glyph, CMapTable cmap, CharacterMapper mapper, int index)
    {
        this._glyph = glyph;
        this._cmap = cmap;
        this._mapper = mapper;
        this._index = index;
    }

    public ChainedLookup AsResolver()
    {
        return this;
    }

    /// <summary>
    /// The simple form has no position, so a throwaway local and depth 0 satisfy Resolve's
    /// signature.
    /// </summary>
    bool ChainedLookup.dsf(FontContext2 context)
    {
        int _ = 0;
        return Resolve(new MatchHandler(MatchSimple), context, ref _, 0);
    }

    bool ChainedLookup.dsg(FontContext2 context, ref int position, int depth)
    {
        return Resolve(new MatchHandler(this.MatchChained), context, ref position, depth);
    }

    /// <summary>
    /// Depth is 0 here, and MatchSubstitution doesn't pass depth on anyway.
    /// </summary>
    bool SubstitutionBase.cwy(FontContext2 context, ref int position)
    {
        return Resolve(new MatchHandler(this.MatchSubstitution), context, ref position, 0);
    }

    private bool Resolve(MatchHandler handler, FontContext2 context, ref int position, int depth)
    {
        foreach (Entry entry in _glyph.GetEntries())
        {
            ComponentRecord component = entry as ComponentRecord;
            if (component.GetNext() == null)
            {
                continue;
            }

            if (!(component.GetNext() is OffsetPatch))
            {
                CompositeGlyphRecord record = CompositeGlyphRecord.FromReader(_glyph, component);
                ChainedLookup lookup = _mapper.CreateFallbackEntry(record, _cmap, _index);
                // A null lookup from CreateFallbackEntry skips the entry; position is passed by
                // reference, so changes made by any lookup, matched or not, reach the caller.
                if (lookup != null && handler(lookup, context, ref position, depth))
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool MatchSimple(ChainedLookup lookup, FontContext2 context, ref int position, int depth)
    {
        return lookup.dsf(context);
    }

    private bool MatchChained(ChainedLookup lookup, FontContext2 context, ref int position, int depth)
    {
        return lookup.dsg(context, ref position, depth);
    }

    private bool MatchSubstitution(ChainedLookup lookup, FontContext2 context, ref int position, int depth)
    {
        return lookup.cwy(context, ref position);
    }

    private delegate bool MatchHandler(ChainedLookup lookup, FontContext2 context, ref int position, int depth);
}
