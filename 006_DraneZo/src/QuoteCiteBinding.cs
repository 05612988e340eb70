/// <summary>
/// Gives script read and write access to the Cite string of an HtmlQuoteElement through one
/// read-write property.
/// </summary>
internal sealed class QuoteCiteBinding : ElementBinding<HtmlQuoteElement>
{
    public QuoteCiteBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        return StringTable.Get(-880880896);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DisplayName()
    {
        return StringTable.Get(-880878109);
    }
    protected override void RegisterMembers(AttributeRegistry<HtmlQuoteElement>.Builder builder)
    {
        builder.AddProperty(StringTable.Get(-880881032), MemberKind.ReadWrite, new System.Func<HtmlQuoteElement, ScriptValue2>(GetCite), new System.Action<HtmlQuoteElement, ScriptValue2>(SetCite));
    }
    private ScriptValue2 GetCite(HtmlQuoteElement element)
    {
        // The string is passed to WrapValue without conversion.
        return WrapValue(element.Cite);
    }
    private void SetCite(HtmlQuoteElement element, ScriptValue2 value)
    {
        // Convert.ChangeType turns a non-string primitive such as 3 into "3". It turns a null
        // primitive into a null string rather than throwing.
        element.Cite = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string));
    }
}
