/// <summary>
/// Describes a special property of kind 160 whose single keyword, taken from the string table, maps
/// to Defaults2.rbu.eleu, which is also the default. ResolveValue turns eleu into eldq and passes
/// every other value to the base resolver, so that keyword's value resolves to eldq.
/// </summary>
internal sealed class TransitionRule : PropertyDescriptorBase
{
    private static LookupTable<CssValue> values;

    public override string GetSymbolName()
    {
        return StringTable2.GetString2(2122288622);
    }

    public override ValueKind GetCategory()
    {
        return (ValueKind)160;
    }

    public override bool IsSpecial()
    {
        return true;
    }

    public override CssValue GetDefaultValue()
    {
        return Defaults2.rbu.eleu;
    }

    public override LookupTable<CssValue> __nb4bf8896860c16dec4ace73c()
    {
        return values;
    }

    public override CssValue ResolveValue(AttributeContext a, Context b, PseudoElementKind c, CssStyleDeclaration d, CssValue e, int f)
    {
        bool flag = e == Defaults2.rbu.eleu;
        CssValue result;
        if (flag)
        {
            result = Defaults2.rbu.eldq;
        }
        else
        {
            result = base.ResolveValue(a, b, c, d, e, f);
        }
        return result;
    }

    static TransitionRule()
    {
        values = new LookupTable<CssValue>();
        values.fixg(StringTable2.GetString2(2122276701), Defaults2.rbu.eleu);
    }
}
