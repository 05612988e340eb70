/// <summary>
/// A RunBase rule of kind Default, not a flag, whose default is Registry6.Defaults.eobd. A null
/// value, or one equal to that default, resolves through context.eafy with
/// context.eaft(ValueKind3.Fallback); anything else goes to the base Resolve.
/// </summary>
internal sealed class DefaultRule : RunBase
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844954434);
    }

    public override ValueKind3 GetKind()
    {
        return ValueKind3.Default;
    }

    public override bool IsFlag()
    {
        return false;
    }

    public override CssValue GetDefault()
    {
        return Registry6.Defaults.eobd;
    }

    public override CssValue Resolve(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration declaration, CssValue value, int index)
    {
        if (value == null || Registry6.Defaults.eobd == value)
        {
            return context.eafy(element, dataType, context.eaft(ValueKind3.Fallback));
        }
        return base.Resolve(element, context, dataType, declaration, value, index);
    }
}
