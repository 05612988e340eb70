/// <summary>
/// Registers an element name and namespace for PlaceholderElement but no members. Its namespace key
/// matches the one DisplacementMapBindings uses.
/// </summary>
internal sealed class PlaceholderBindings : ElementBinding<PlaceholderElement>
{
    public PlaceholderBindings(BindingContext a) : base(a)
    {
    }

    public override string ElementName()
    {
        return StringTable.zlf(-880871089);
    }

    public override string NamespaceName()
    {
        return StringTable.zlf(-880875790);
    }

    protected override void RegisterMembers(AttributeRegistry<PlaceholderElement>.Builder a)
    {
    }
}
