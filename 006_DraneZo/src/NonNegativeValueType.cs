/// <summary>
/// Handles a non-repeatable property whose keyword is "baseline", with a static registry mapping
/// "baseline" to the same default value. ResolveValue first tries gveb and falls back to the base
/// parser when that returns null. A percentage or length result whose numeric value, read in its
/// own primitive type, is below zero throws a parse error carrying the CSS text. Zero and positive
/// values pass.
/// </summary>
internal sealed class NonNegativeValueType : CodecBase
{
    private static Registry2<CssValue> registry;
    static NonNegativeValueType()
    {
        registry = new Registry2<CssValue>();
        registry.guzc("baseline", Registry6.Defaults.emys);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyword()
    {
        return "baseline";
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetValueKind()
    {
        return ValueKind3.eilf;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsRepeatable()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.emys;
    }

    public override Registry2<CssValue> GetRegistry()
    {
        return registry;
    }

    public override CssValue ResolveValue(Token4 context, ParseContext value)
    {
        var result = gveb(context, value);
        if (result == null)
        {
            result = base.ResolveValue(context, value);
        }

        var computed = result as ComputedValue;
        if (computed != null)
        {
            if (computed is PercentageValue2 || computed is LengthValue3)
            {
                if (computed.__n46fe45048aebd2d79526922d(computed.PrimitiveType) < 0)
                {
                    throw ParseErrors.fapf(computed.CSSText);
                }
            }
        }

        return result;
    }
}
