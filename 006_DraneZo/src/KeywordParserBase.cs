/// <summary>
/// Lets subclasses supply a keyword registry. That registry is consulted first for units of type
/// 35, using the label lowercased invariantly. Unmatched labels and all other unit types fall back
/// to the base computation.
/// </summary>
internal abstract class KeywordParserBase : NamedColorParser {
    protected abstract Registry2<CssValue3> GetKeywordMap();
    public override CssValue3 ComputeValue(IMeasurement unit, StyleEngine engine) {
        if (unit.GetInt16() == 35) {
            CssValue3 value = GetKeywordMap().Lookup(unit.GetLabel().ToLowerInvariant());
            if (value != null) {
                return value;
            }
        }
        return base.ComputeValue(unit, engine);
    }
}
