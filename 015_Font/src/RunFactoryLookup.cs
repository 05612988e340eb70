/// <summary>
/// Chooses the run factory for a text. Non-embedded contexts get a plain RunFactory with no
/// language and the default mode. Otherwise the GSUB feature resolved for the text picks
/// GlyphRunBuilder for DEV2 or MLM2, ArabicShaper for ARAB, or RunFactory for anything else.
/// </summary>
internal static class RunFactoryLookup {
	public static IRunFactory CreateLookup(FontContext2 context, string text) {
        if (!context.IsEmbedded())
            return new RunFactory(context, null, ContentMode.DEFAULT_TAG);

        ContentMode gsub;
        var lang = FontFeatureResolver.ResolveFeatureForCharset(context.GetFont(), CMapTable.GSUB, text, out gsub);
        switch (gsub) {
            case ContentMode.DEV2_TAG:
            case ContentMode.MLM2_TAG: {
                return new GlyphRunBuilder(context, lang, gsub);
            }
            case ContentMode.ARAB_TAG:
            {
                return new ArabicShaper(context, lang, gsub);
            }
            default: {
                return new RunFactory(context, lang, gsub);
            }
        }
    }
}
