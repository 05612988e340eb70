/// <summary>
/// Describes a non-inherited property of kind MaxHeight whose initial value is Palette.None. It
/// overrides neither GetKeywords nor ComputeValue, so keywords and value computation are left to
/// ExpressionParser5.
/// </summary>
internal sealed class SimpleValueHandler : ExpressionParser5
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377156);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.MaxHeight;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.None;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }
}
