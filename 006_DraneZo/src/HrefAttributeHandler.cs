/// <summary>
/// Exposes an HrefAttribute to script with one read-only property. Its value is wrapped through
/// ValueConverter with this handler's context, or is null when Href is null. The base type name id
/// is the one ElementPropertyHandler2 uses as its type name.
/// </summary>
internal sealed class HrefAttributeHandler : BindingBase<HrefAttribute>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74619296);
    }

    public override string GetBaseTypeName()
    {
        return StringTable.Get(-74615675);
    }

    protected override void RegisterElementProperties(BindingContext<HrefAttribute>.PropertyBuilder builder)
    {
        builder.AddProperty(StringTable.Get(-74943696), ValueKind.ReadOnly, this.GetHref, null);
    }

    private BindingValue GetHref(HrefAttribute attribute)
    {
        return attribute.Href != null ? ValueConverter.Wrap(attribute.Href, this.GetContext()).ToBindingValue() : null;
    }
}
