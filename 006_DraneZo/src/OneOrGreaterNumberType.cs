/// <summary>
/// Resolves a repeatable value with keyword "sub" through the base parser and keeps it only if it
/// is a ComputedValue; anything else comes back as null. A computed value must have primitive type
/// 1 and read at least 1 in that type. So 0.5 throws a parse error with its CSS text, while 1 or 2
/// is returned.
/// </summary>
internal sealed class OneOrGreaterNumberType : ColorValueBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyword()
    {
        return "sub";
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetValueKind()
    {
        return ValueKind3.vkrn;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsRepeatable()
    {
        return true;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.emxq;
    }

    public override CssValue ResolveValue(Token4 context, ParseContext value)
    {
        ComputedValue percent = null;
        var val = base.ResolveValue(context, value) as ComputedValue;
        if (val != null)
        {
            percent = val;
        }

        if (percent != null)
        {
            if (percent.PrimitiveType != 1)
            {
                throw ParseErrors.fapf(percent.CSSText);
            }

            if (percent.__n46fe45048aebd2d79526922d(1) < 1)
            {
                throw ParseErrors.fapf(percent.CSSText);
            }
        }

        return percent;
    }
}
