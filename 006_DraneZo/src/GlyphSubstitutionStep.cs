/*
 * Decides whether a target's font characters need glyph substitution and, if so, rewrites a cmap
 * subtable in a freshly loaded copy of the font and embeds that copy into the target. Flush walks
 * the characters, logs a decision for each one CanSubstitute flags, and gathers code-to-glyph
 * pairs plus the codes that have no glyph. ReplaceGlyphs merges these into the subtable and embeds
 * the font. FinishTarget then resets the page source's cached provider.
 */
using System.Collections.Generic;

internal class GlyphSubstitutionStep : IFlushable
{
    protected SpectrumChannel Target;

    protected SignatureSlot Context;

    protected int Position;

    protected string Tag;

    /// <summary>
    /// Only the first two pairs are read. Each is a (kind, index) used to find a cmap subtable, and
    /// the second is tried when the first finds none.
    /// </summary>
    protected KeyValuePair<ushort, ushort>[] Lookups;

    public GlyphSubstitutionStep(SpectrumChannel target, SignatureSlot context, int position, string tag, KeyValuePair<ushort, ushort>[] lookups)
    {
        Target = target;
        Context = context;
        Position = position;
        Tag = tag;
        Lookups = lookups;
    }

    /// <summary>
    /// Example with characters 5, 7 and 9, where only 7 has no glyph. Character 5 is not flagged,
    /// so its glyph is stored on its key. At 7 the code 32 check runs; if it passes, 5 is
    /// backfilled, 7 goes to missingList, and 9 is added directly. ReplaceGlyphs later maps 7 to
    /// missingCode.
    /// </summary>
    public void Flush()
    {
        // Both collections exist only when layout is enabled, and each later use of them checks
        // the same flag.
        var missingList = Context.Layout.IsEnabled() ? new List<uint>() : null;
        var charCodes = Context.Layout.IsEnabled() ? new SortedDictionary<uint, GlyphInfo>() : null;
        var pageSource = Target.GetTextLayout() as StreamSource5;
        var font = Context.FontData.GetFont() as OpenTypeFont;
        var substitute = false;
        var spaceChecked = false;
        var collecting = false;
        GlyphInfo missingCode = null;
        for (var index = 0; index < Context.FontData.GetCharacters().Length; index++)
        {
            var key = Context.FontData.GetCharacters()[index];
            var glyph = Target.GetTextLayout().GetSpan((int)key.GetFontId());
            if (CanSubstitute(glyph, key, pageSource, font))
            {
                // The code 32 check runs only for a null glyph, and only once. A non-null blank
                // glyph sets substitute without setting spaceChecked, so the final replacement
                // still needs a null glyph somewhere.
                if (!spaceChecked)
                {
                    if (glyph == null)
                    {
                        missingCode = font.Encoding().Lookup(32u);
                        substitute = !GlyphHelper.IsMissingOrBlank(missingCode);
                        if (substitute)
                        {
                            var hasSubtable = font.GetTables().GetCmapTable().FindSubtables(Lookups[0].Key, Lookups[0].Value).Length != 0;
                            if (!hasSubtable)
                            {
                                hasSubtable = font.GetTables().GetCmapTable().FindSubtables(Lookups[1].Key, Lookups[1].Value).Length != 0;
                            }

                            substitute = hasSubtable;
                        }

                        spaceChecked = true;
                    }
                    else
                    {
                        substitute = true;
                    }
                }

                Context.Options.LogSubstitution(StringDecoder2.GetString(1580487510), Tag, Target.GetIdentifier(), Position, string.Format(StringDecoder2.GetString(1581103814), DocumentAccess.GetDefaultSettings().Describe(Target)), substitute);
                // Scanning stops at the first flagged character when layout is disabled or
                // substitution was ruled out.
                if (!(Context.Layout.IsEnabled() & substitute))
                {
                    break;
                }

                // Characters before the first flagged one were not collected yet. Their glyphs
                // were stored with SetStyle and are copied in here.
                if (!collecting)
                {
                    for (var i = 0; i < index; i++)
                    {
                        charCodes.Add(Context.FontData.GetCharacters()[i].GetFontId(), Context.FontData.GetCharacters()[i].GetStyle());
                    }

                    collecting = true;
                }

                if (glyph == null)
                {
                    missingList.Add(key.GetFontId());
                }
                else
                {
                    // SortedDictionary.Add throws if two characters share a font id.
                    charCodes.Add(key.GetFontId(), glyph);
                }
            }
            else
            {
                key.SetStyle(glyph);
                if (Context.Layout.IsEnabled() & collecting)
                {
                    if (substitute || !spaceChecked)
                    {
                        charCodes.Add(key.GetFontId(), glyph);
                    }
                }
            }
        }

        if (Context.Layout.IsEnabled() & spaceChecked & substitute)
        {
            var fontStream = Context.FontData.GetFontStream();
            var fontKind = Context.FontData.GetFontKind();
            if (fontStream == null)
            {
                return;
            }

            var substituteFont = UnitMath.LoadFont(fontStream, fontKind) as OpenTypeFont;
            if (!UnitMath.IsDrawable(substituteFont))
            {
                return;
            }

            ReplaceGlyphs(Target, Context, substituteFont, charCodes, missingList, missingCode);
        }
    }

    /// <summary>
    /// Uses the first matching subtable of the loaded font. Its existing codes are kept unless
    /// Flush collected a glyph for them, and missing codes then override everything with
    /// missingCode. The subtable is removed, re-added with the same kind and index, and refilled
    /// from charCodes, each code and raw glyph value written as a 16-bit number.
    /// </summary>
    protected void ReplaceGlyphs(SpectrumChannel target, SignatureSlot context, OpenTypeFont font, SortedDictionary<uint, GlyphInfo> charCodes, List<uint> missingList, GlyphInfo missingCode)
    {
        var subtables = font.GetTables().GetCmapTable().FindSubtables(Lookups[0].Key, Lookups[0].Value);
        if (subtables.Length == 0)
        {
            subtables = font.GetTables().GetCmapTable().FindSubtables(Lookups[1].Key, Lookups[1].Value);
        }

        var subtable = subtables[0];
        foreach (uint code in subtable.GetOffsets())
        {
            if (!charCodes.ContainsKey(code))
            {
                charCodes.Add(code, new SymbolKey(subtable.Translate((ushort)code)));
            }
        }

        foreach (var missing in missingList)
        {
            // A missing code replaces any mapping already held for it.
            charCodes[missing] = missingCode;
        }

        font.GetTables().GetCmapTable().RemoveSubtable(subtable.GetKind(), subtable.GetIndex());
        font.GetTables().GetCmapTable().AddSubtable(subtable.GetKind(), subtable.GetIndex(), 4);
        subtable = font.GetTables().GetCmapTable().FindSubtables(subtable.GetKind(), subtable.GetIndex())[0];
        foreach (var code in charCodes.Keys)
        {
            subtable.OnRange((ushort)code, (ushort)(charCodes[code] as SymbolKey).GetRawValue());
        }

        GlyphHelper.EmbedFont(target, font, Context);
        FinishTarget(target);
    }

    /// <summary>
    /// Flags a character whose glyph is missing or blank. When the cached provider is a
    /// GlyphWidthProvider2 and the font has a (1, 0) cmap subtable and an encoding table, the key's
    /// code is first remapped through the encoding table and only that result is tested. The
    /// remapped glyph stays local to this method.
    /// </summary>
    protected virtual bool CanSubstitute(GlyphInfo glyph, FontCharacterKey key, StreamSource5 pageSource, OpenTypeFont font)
    {
        if (GlyphHelper.IsMissingOrBlank(glyph) && pageSource.GetCachedProvider() is GlyphWidthProvider2 && font.GetTables().GetCmapTable().FindSubtables(1, 0).Length != 0 && font.GetTables().GetEncodingTable() != null)
        {
            glyph = new SymbolKey(font.GetTables().GetEncodingTable().MapCode(pageSource.GetKeyTable().GetCode((int)key.GetFontId())));
        }

        return GlyphHelper.IsMissingOrBlank(glyph);
    }

    protected void FinishTarget(SpectrumChannel target)
    {
        (target.GetTextLayout() as StreamSource5).ResetCachedProvider();
    }
}
