/// <summary>
/// Exposes a LinkElement to script through three read-only properties. The href goes straight
/// through ToValue. The result of GetSheet and the StyleSheet property are each tested with as
/// DomNode2 and wrapped through ValueConverter with this handler's context. Either becomes null
/// when it is null or is not a DomNode2. The first property uses the same name id as
/// HrefAttributeHandler's href property.
/// </summary>
internal sealed class LinkHandler : BindingBase<LinkElement>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74799181);
    }

    public override string GetBaseTypeName()
    {
        return StringTable.Get(-74799231);
    }

    protected override void RegisterElementProperties(BindingContext<LinkElement>.PropertyBuilder builder)
    {
        builder.AddProperty(StringTable.Get(-74943696), ValueKind.ReadOnly, GetHref, null);
        builder.AddProperty(StringTable.Get(-74799193), ValueKind.ReadOnly, GetSheet, null);
        builder.AddProperty(StringTable.Get(-74799149), ValueKind.ReadOnly, GetStyleSheet, null);
    }

    private BindingValue GetHref(LinkElement link)
    {
        return this.ToValue(link.Href);
    }

    private BindingValue GetSheet(LinkElement link)
    {
        DomNode2 sheet;
        return (sheet = ((object)link.GetSheet() as DomNode2)) != null ? ValueConverter.Wrap(sheet, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetStyleSheet(LinkElement link)
    {
        DomNode2 styleSheet;
        return (styleSheet = ((object)link.StyleSheet as DomNode2)) != null ? ValueConverter.Wrap(styleSheet, this.GetContext()).ToBindingValue() : null;
    }
}
