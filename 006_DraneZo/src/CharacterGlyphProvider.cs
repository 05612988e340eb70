/// <summary>
/// Turns a character code into glyph info. If the encoding gives glyph index 0 and a second
/// encoding check also rejects the code, the result is null. Otherwise the glyph comes from the
/// font's encoding when the font is a locked ScriptSession or the other test on the font passes. In
/// every remaining case it is a SymbolKey built from the index.
/// </summary>
internal sealed class CharacterGlyphProvider : TextFontHandler
{
    public override GlyphInfo GetSpan(int code, bool flag)
    {
        GlyphInfo glyph = null;
        int glyphIndex = GetEncoding().cfwj().__n42a9911e51bfa4b15819a822((uint)code);
        if (glyphIndex == 0)
        {
            if (!GetEncoding().cfwj().__n4e61dcfdf7cc4e7ed9bd910f((uint)code))
            {
                return glyph;
            }
        }
        if (__neda86bd1680585e851b2645d().__nbb4e4400fd47125570dfa427() is ScriptSession)
        {
            if (((ScriptSession)__neda86bd1680585e851b2645d().__nbb4e4400fd47125570dfa427()).IsLocked())
            {
                glyph = __neda86bd1680585e851b2645d().__nbb4e4400fd47125570dfa427().Encoding().__n6c56795844fed1100412af61((ushort)glyphIndex);
            }
            else
            {
                glyph = new SymbolKey((uint)glyphIndex);
            }
        }
        else if (__neda86bd1680585e851b2645d().__n4c66b4b83923576771e1c792())
        {
            // This branch looks the glyph up by MapCharacter of the code, not by the index found
            // above.
            glyph = __neda86bd1680585e851b2645d().__nbb4e4400fd47125570dfa427().Encoding().__n6c56795844fed1100412af61(MapCharacter((uint)code));
        }
        else
        {
            glyph = new SymbolKey((uint)glyphIndex);
        }
        // A null from either encoding lookup becomes SymbolKey 0, so the early return is the only
        // way to get null.
        if (glyph == null)
        {
            glyph = new SymbolKey(0u);
        }
        return glyph;
    }
}
