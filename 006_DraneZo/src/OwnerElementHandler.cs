/// <summary>
/// Exposes an OwnedNode to script with one numeric constant of 13 and a read-only property. That
/// property wraps OwnerElement through ValueConverter, or yields null when OwnerElement is null.
/// </summary>
internal sealed class OwnerElementHandler : BindingBase<OwnedNode>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74644908);
    }

    protected override void RegisterElementProperties(BindingContext<OwnedNode>.PropertyBuilder builder)
    {
        builder.AddConstant(StringTable.Get(-74644871), this.CreateNumber(13.0));
        builder.AddProperty(StringTable.Get(-74797242), ValueKind.ReadOnly, GetOwnerElement, null);
    }

    private BindingValue GetOwnerElement(OwnedNode node)
    {
        return node.OwnerElement != null ? ValueConverter.Wrap(node.OwnerElement, this.GetContext()).ToBindingValue() : null;
    }
}
