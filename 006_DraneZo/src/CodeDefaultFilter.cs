/// <summary>
/// Describes a keyword property of kind Custom that is disabled, has no named values and defaults
/// to Keyword8. Lax resolution maps Keyword9 onto that default and leaves every other value to the
/// base class.
/// </summary>
internal sealed class CodeDefaultFilter : ColorKeywordBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetLabel()
    {
        return StringTable5.Lookup(-844704243);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetKind()
    {
        return ValueKind3.Custom;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEnabled()
    {
        return false;
    }
    public override CssValue GetDefault()
    {
        return Registry6.Defaults.Keyword8;
    }
    public override Registry2<CssValue> GetMap()
    {
        return Registry6.Maps.Shared.NoValues;
    }
    public override CssValue ResolveLax(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration declaration, CssValue value, int index)
    {
        CssValue current = value;
        // The match uses CssValue's equality operator. Only a value equal to Keyword9 is
        // rewritten; all other values go through the base resolution unchanged.
        if (current == (CssValue)Registry6.Defaults.Keyword9)
        {
            return Registry6.Defaults.Keyword8;
        }

        return base.ResolveLax(element, context, dataType, declaration, value, index);
    }
}
