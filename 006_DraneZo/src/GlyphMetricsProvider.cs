/// <summary>
/// Supplies metrics for cjma read as a CffFont: the overridden value is 250 when the font's
/// collection accessor returns null, otherwise it is read through that collection's first entry,
/// and each glyph comes from ConformanceHelper.ebib.
/// </summary>
internal sealed class GlyphMetricsProvider : GlyphMetricsBase
    {
        protected override double __n76601bcee2e13bcda705abe5()
        {
            CffFont fonts = cjma as CffFont;
      
        if (fonts.__nff956440da1024c4ebc908ed() == null)
        {
            return 250;
        }
            return fonts.__nff956440da1024c4ebc908ed()[0].__n7cd3014c58b48086f2484ecf().__n239081240f4a52041fe794af();
        }

        protected override Glyph CreateGlyph(char code)
        {
            return ConformanceHelper.ebib((ITextRenderingState)(cjma as CffFont), code);
        }    
    }
