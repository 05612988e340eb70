/// <summary>
/// Parses a non-negative value with the shared preset parser, and turns a result whose scale is
/// exactly zero into an empty optional.
/// </summary>
internal sealed class FontCatalog2 : CatalogBase<ValueFlagPair>
{
    public Optional2<ValueFlagPair> ParseNonNegative(string a)
    {
        Optional2<ValueFlagPair> parsed = FormatterPresets.colorParser.ParseNonNegative(a);
        if (!parsed.HasValue())
        {
            return parsed;
        }
        if (parsed.GetValue().GetScale() == 0f)
        {
            return Optional2<ValueFlagPair>.Empty();
        }
        return parsed;
    }
}
