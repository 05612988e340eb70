/// <summary>
/// Binds three script-callable methods of a bzy element under resource-string names; each handler
/// unpacks its CssValue argument array and forwards to one bzy method, returning nothing.
/// </summary>
internal sealed class ElementBindings2 : StylePropertyGroupBase<bzy>
{
    public override string ElementName
    {
        get { return ResourceStrings.yfi(990677631); }
    }

    public override string NamespaceUri
    {
        get { return ResourceStrings.yfi(990677614); }
    }

    protected override void BuildBindings(PropertyCollectionBase<bzy>.PropertyRegistrar registrar)
    {
        registrar.elgb(ResourceStrings.yfi(990677584), new PropertySetter<bzy, CssValue[]>(InvokeFirstMethod));
        registrar.elgb(ResourceStrings.yfi(990677573), new PropertySetter<bzy, CssValue[]>(InvokeSecondMethod));
        registrar.elgb(ResourceStrings.yfi(990677578), new PropertySetter<bzy, CssValue[]>(InvokeThirdMethod));
    }

    private void InvokeFirstMethod(bzy target, CssValue[] arguments)
    {
        // Only the first argument is read and cast to string; extra arguments are ignored, and an
        // empty array throws IndexOutOfRangeException.
        string argument = (string)arguments[0].aalw();
        target.asfw(argument);
    }

    private void InvokeSecondMethod(bzy target, CssValue[] arguments)
    {
        target.asfx();
    }

    private void InvokeThirdMethod(bzy target, CssValue[] arguments)
    {
        string argument = (string)arguments[0].aalw();
        target.asfy(argument);
    }
}
