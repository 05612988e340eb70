/// <summary>
/// Exposes a ListNode's identifier, list style and separator as read-only fields, each formatted
/// through FormatObject. The class does not override NamespaceUri.
/// </summary>
internal sealed class ListMap : BindingBase<ListNode>
{
    public override string ElementName => StringTable.GetString(-74621366);

    protected override void RegisterFields(BindingContext<ListNode>.PropertyBuilder registry)
    {
        registry.Function(StringTable.GetString(-74943863), ValueKind.ReadOnly, s => FormatObject(s.Identifier), null);
        registry.Function(StringTable.GetString(-74943863), ValueKind.ReadOnly, s => FormatObject(s.ListStyle), null);
        registry.Function(StringTable.GetString(-74898759), ValueKind.ReadOnly, s => FormatObject(s.Separator), null);
    }
}
