/// <summary>
/// Defines a non-inherited property whose only keyword maps to Palette.Auto and whose initial value
/// is Palette.Auto. Parsing and resolving are left entirely to ResolverBase4.
/// </summary>
internal sealed class DefaultFunction : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    /// <summary>
    /// Runs once per type, so every instance shares this one-keyword table.
    /// </summary>
    static DefaultFunction()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580722351), Palette.Auto);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376586);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Default;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return Palette.Auto;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
