/*
 * Describes a non-negative length property, adding checks before and after the base class computes
 * a value.
 */
using System.Runtime.CompilerServices;

internal sealed class NonNegativeDescriptor : ValueParserBase
{
    [SpecialName]
    public override string GetName()
    {
        return StringDecoder2.GetString(1580376105);
    }

    [SpecialName]
    public override ValueKind2 GetUnitKind()
    {
        return ValueKind2.NonNegativeLength;
    }

    [SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

    public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine)
    {
        // Type codes 13 and 14 are refused before any computation, with an error built from the
        // value's text.
        bool flag = value.GetInt16() == 13 || value.GetInt16() == 14;
        if (flag)
        {
            throw PropertyHandlerBase.CreateFromToken(value.ToString());
        }
        CssValue3 result = base.ComputeValue(value, engine);
        // When the base result is a NotSupportedWriter, its float value in its own primitive type
        // must not be negative: -2 throws, 0 passes. Other result types are returned unchecked.
        NotSupportedWriter writer = result as NotSupportedWriter;
        bool flag2 = writer != null;
        if (flag2)
        {
            bool flag3 = writer.GetFloatValue(writer.PrimitiveType) < 0f;
            if (flag3)
            {
                throw PropertyHandlerBase.CreateFromToken(writer.CSSText);
            }
        }
        return result;
    }
}
