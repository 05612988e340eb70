/// <summary>
/// Binds the text content type vww by registering three invocable methods, each of which forwards
/// to an element method and returns nothing.
/// </summary>
internal sealed class TextContentBinding : BindingBase<vww>
{
    public override string TagName()
    {
        return StringTable.xmn(-74613551);
    }

    public override string NamespaceUri()
    {
        return StringTable.xmn(-74613568);
    }

    protected override void BuildAttributes(BindingContext<vww>.PropertyBuilder builder)
    {
        builder.fazg(StringTable.xmn(-74613506), InvokeWithText);
        builder.fazg(StringTable.xmn(-74613525), InvokeWithoutArguments);
        
        builder.fazg(StringTable.xmn(-74613532), InvokeWithOtherText);
    }

    private void InvokeWithText(vww element, BindingValue[] args)
    {
        // The direct cast needs args[0].abcg() to yield a string or null; any other type throws
        // InvalidCastException, and an empty args array throws IndexOutOfRangeException.
        var comp = (string)args[0].abcg();
        element.fiex(comp);
    }

    private void InvokeWithoutArguments(vww element, BindingValue[] args)
    {
        // args is ignored here, so extra arguments have no effect.
        element.fiey();
    }

    private void InvokeWithOtherText(vww element, BindingValue[] args)
    {
        // The argument rule is the same as in InvokeWithText, and the string is forwarded to fiez.
        var comp = (string)args[0].abcg();
        element.fiez(comp);
    }
}
