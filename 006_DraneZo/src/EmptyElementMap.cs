/// <summary>
/// Supplies only an element name and namespace; DefineProperties adds nothing, so this map gives
/// scripts no members.
/// </summary>
internal sealed class EmptyElementMap : StylePropertyGroupBase<EmptyElement>
{
    public override string ElementName()
    {
        return ResourceStrings.GetString(990680894);
    }

    public override string NamespaceUri()
    {
        return ResourceStrings.GetString(990674972);
    }

    protected override void DefineProperties(PropertyCollectionBase<EmptyElement>.PropertyRegistrar a)
    {
    }
}
