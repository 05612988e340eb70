/// <summary>
/// Chooses a glyph processor for the given text key resolver.
/// </summary>
internal sealed class AdapterFactory
{
    /// <summary>
    /// Picks one of four processors from the resolver's font: a non-empty result from the table
    /// query checked first wins, then the symbolic-flag branch, and every other case gets
    /// GlyphWidthProvider2.
    /// </summary>
    public static StreamProcessorBase CreateAdapter(TextKeyResolver resolver)
    {
        if (((object)resolver.__neda86bd1680585e851b2645d().__nbb4e4400fd47125570dfa427() as OpenTypeFont).GetTables().eddd().dryf(3, 1).Length != 0)
        {
            return new GlyphIndexResolver(resolver);
        }
        else if (resolver.__neda86bd1680585e851b2645d().__nd86d8eada2174952ac675c12() != null &&
            (resolver.__neda86bd1680585e851b2645d().__nd86d8eada2174952ac675c12().__n2a0fe4756f2d95c2c962a1ce() & FontFlags.Symbolic) != 0)
        {
            GlyphMapping2 mapping = new GlyphMapping2(resolver);
            // For symbolic fonts, GlyphMapping2 is kept only if CanProcess accepts it; otherwise
            // GlyphFallbackResolver takes over.
            if (mapping.CanProcess())
            {
                return mapping;
            }
            else
            {
                return new GlyphFallbackResolver(resolver);
            }
        }
        else
        {
            return new GlyphWidthProvider2(resolver);
        }
    }
}
