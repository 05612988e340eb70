/// <summary>
/// Describes a non-inherited style property of kind Width, whose initial value is Palette.Auto and
/// whose only keyword maps to that same value. ComputeValue takes a value from ParseOptionalValue
/// or, failing that, from the base resolver, and then rejects negative lengths.
/// </summary>
internal sealed class ComputedValueHandler : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376389);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Width;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Auto;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        var value = ParseOptionalValue(measurement, engine);
        // The base resolver is consulted only when ParseOptionalValue yields null.
        if (value == null)
        {
            value = base.ComputeValue(measurement, engine);
        }

        var length = value as NotSupportedWriter;
        // Only CssLength and CssLength3 values are range-checked, each in its own primitive unit:
        // -2 throws the exception CharUtils.DuplicateName builds from the CSS text, while 0 and
        // positive values pass.
        if (length != null && (length is CssLength || length is CssLength3))
        {
            if (length.GetFloatValue(length.PrimitiveType) < 0f)
            {
                throw CharUtils.DuplicateName(length.CSSText);
            }
        }

        return value;
    }

    static ComputedValueHandler()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Auto);
    }
}
