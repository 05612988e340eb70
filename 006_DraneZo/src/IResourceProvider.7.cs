/// <summary>
/// Provider of metrics, spacing, a kerning Cache, glyphs, segments and a Resolver for options, all
/// through parameterless getters.
/// </summary>
internal interface IResourceProvider
{
    DocumentConfig GetMetrics();

    qpo GetSpacing();

    Cache GetKerning();

    bsx GetGlyphs();

    iol<byw> GetSegments();

    Resolver GetOptions();
}
