/// <summary>
/// Converts a scalar into a CSS value that must not be negative, refusing two raw codes first and
/// then checking the sign of what the base converter returns.
/// </summary>
internal sealed class NonNegativeValueConverter : ValueConverter
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string TypeName()
    {
        return StringTable2.GetString2(-1499983850);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override CssValueKind TokenKind()
    {
        return CssValueKind.NonNegativeValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsNullable()
    {
        return true;
    }

    public override ConvertedType DefaultFormat()
    {
        return fbr.fbt.bnjf;
    }

    public override ConvertedType ReadValue(IScalarValue value, CssResolveOptions options)
    {
        CssValue cssValue;
        // A value whose 16-bit reading is 13 or 14 is refused before base conversion runs.
        if (value.AsInt16() == 13 || value.AsInt16() == 14)
        {
            throw ErrorFactory.cjwn(value.ToString());
        }

        var converted = base.ReadValue(value, options);
        cssValue = converted as CssValue;
        // A result that is not a CssValue skips this check; zero passes, while -0.5 throws.
        if (cssValue != null && cssValue.AsSingle(cssValue.PrimitiveType) < 0f)
        {
            throw ErrorFactory.cjwn(cssValue.CSSText);
        }

        return converted;
    }
}
