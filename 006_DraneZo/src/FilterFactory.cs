/// <summary>
/// Picks a request builder for a layout item. Hidden items get a GlyphRunBuilder with no tag.
/// Visible items get the GSUB feature tag and kind chosen for the script, and the kind decides
/// between BlockResult, ArabicShaper2 and GlyphRunBuilder.
/// </summary>
internal static class FilterFactory
{
    public static IRequestBuilder Create(LayoutItem5 item, string script)
    {
        if (!item.IsVisible())
            return new GlyphRunBuilder(item, null, FeatureSet.DefaultReplaceRange);

        FeatureSet kind;
        string filterTag = LookupResolver2.SelectFeature(item.GetSource(), FontTableKind.GSUB, script, out kind);
        switch (kind)
        {
            case FeatureSet.DefaultAddBetweenStartAndEnd:
            case FeatureSet.DefaultReplaceStartEndForNonStandardChars:
                return new BlockResult(item, filterTag, kind);
            case FeatureSet.DefaultAddForChar:
                return new ArabicShaper2(item, filterTag, kind);
            default:
                return new GlyphRunBuilder(item, filterTag, kind);
        }
    }
}
