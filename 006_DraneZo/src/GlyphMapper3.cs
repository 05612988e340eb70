/// <summary>
/// GetSpan turns a character code into a GlyphInfo. Without an encoding, it wraps the raw code in a
/// SymbolKey. Otherwise it maps the code through the encoding, and returns null when the mapped
/// value is zero and a second encoding check on the code also fails. If egrg is set, the first
/// entry it yields for the mapped value replaces the character used later. When the owner's first
/// check holds and fallback is not disabled, an available remap table converts the value and
/// returns at once. Otherwise, a SymbolKey of the value is used for fonts judged CJK by a flag or
/// by their name text matching one of two encoded strings, and for OpenType fonts lacking a table.
/// In every other case the font's encoding resolves the character. A null result becomes SymbolKey
/// 0. DisableFallback and EnableFallback switch the remap step off and on.
/// </summary>
internal sealed class GlyphMapper3 : TextFontHandler
{
    public void DisableFallback() { fallbackDisabled = true; }

    public void EnableFallback()
    {
        fallbackDisabled = false;
    }

    public override GlyphInfo GetSpan(int code, bool flag)
    {
        var num52 = (char)code;
        if (GetEncoding() == null) return new SymbolKey((uint)code);
        var num = GetEncoding().cfwj().__n42a9911e51bfa4b15819a822((uint)code);
        if (num == 0 && !GetEncoding().cfwj().__n4e61dcfdf7cc4e7ed9bd910f((uint)code))
        {
            return null;
        }

        if (egrg != null)
        {
            var list = egrg.bljc().__n51d99cc93ba8c44149c15586((uint)num);
            if (list.Count > 0)
            {
                num52 = (char)list[0];
            }
        }

        GlyphInfo result2;
        if (__neda86bd1680585e851b2645d().__nc02765d26e6c1bd9fe819be1())
        {
            var num53 = num;
            if (!fallbackDisabled && GetFont().gxsq().__nabcab0cb9d54a0b5948ed6c1() != null)
            {
                num53 = GetFont().gxsq().__nabcab0cb9d54a0b5948ed6c1().djwu((ushort)num);
                return new SymbolKey((uint)num53);
            }

            var isCJK = GetFont().gxsq().__nabcab0cb9d54a0b5948ed6c1() != null && GetFont().gxsq().__nabcab0cb9d54a0b5948ed6c1().djxc();
            if (!isCJK)
            {
                var text = GetFont().gxsq().__n80f353e34a0023158f0ab2b1().__n48b893ea725ee3425c07ec1e().__n6297f837a6e8f7eac15a8e66();
                isCJK = text.Contains(StringDecoder2.GetString(1580293211)) || text == StringDecoder2.GetString(1581129912);
            }

            var text2 = __neda86bd1680585e851b2645d().__nbb4e4400fd47125570dfa427() as OpenTypeFont;
            if (isCJK || (text2 != null && text2.GetTables().eddd() == null))
            {
                result2 = new SymbolKey((uint)num53);
            }
            else
            {
                result2 = __neda86bd1680585e851b2645d().__nbb4e4400fd47125570dfa427().Encoding().__n6c56795844fed1100412af61(num52);
            }
        }
        else
        {
            result2 = __neda86bd1680585e851b2645d().__nbb4e4400fd47125570dfa427().Encoding().__n6c56795844fed1100412af61(num52);
        }

        if (result2 == null)
        {
            result2 = new SymbolKey(0u);
        }

        return result2;
    }

    private bool fallbackDisabled;
}
