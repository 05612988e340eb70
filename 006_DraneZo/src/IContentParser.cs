/// <summary>
/// Tries to parse text against a property map and a context, yielding a segment and font family or
/// an error string; the second overload also takes an IEnabledFlag.
/// </summary>
internal interface IContentParser
{
    bool TryParse(string text, IPropertyMap2 properties, ParseContext context, bool strict, bool inherit, out IStringSegment segment, out IFontFamily family, out string error);
    bool TryParse(string text, IPropertyMap2 properties, ParseContext context, bool strict, bool inherit, IEnabledFlag flag, out IStringSegment segment, out IFontFamily family, out string error);
}
