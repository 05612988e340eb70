using System.Runtime.CompilerServices;

/// <summary>
/// Parses a non-inherited, non-negative length property. Measurement kinds 13 and 14 go through the
/// base computation plus a sign check, kind 66 is read by CssValue2.ParseValue, and any other kind
/// throws an invalid-value exception.
/// </summary>
internal sealed class NonNegativeLengthParser : ValueParserBase
{
    [SpecialName]
    public override string GetKeyName() => StringDecoder2.GetString(1580376756);

    [SpecialName]
    public override ValueKind2 GetValueType() => ValueKind2.NonNegativeLength;

    [SpecialName]
    public override bool IsInherited() => false;

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

    public override CssValue3 ComputeValue(IMeasurement k, StyleEngine f)
    {
        return k.GetInt16() switch
        {
            13 or 14 => ComputeChecked(k, f),
            66 => CssValue2.ParseValue(k),
            _ => throw CharUtils.InvalidValue(k.GetInt16()),
        };
    }

    /// <summary>
    /// Only results that are CssLength or CssLength3 are checked. Any other result passes through
    /// unchanged. A value of 0 is accepted, while -2 throws an exception built from the primitive's
    /// CSS text.
    /// </summary>
    CssValue3 ComputeChecked(IMeasurement k, StyleEngine f)
    {
        CssValue3 value = base.ComputeValue(k, f);
        NotSupportedWriter primitive = value as NotSupportedWriter;
        if (primitive != null)
        {
            if (primitive is CssLength || primitive is CssLength3)
            {
                if (primitive.GetFloatValue(primitive.PrimitiveType) < 0)
                {
                    throw CharUtils.DuplicateName(primitive.CSSText);
                }
            }
        }
        return value;
    }

}
