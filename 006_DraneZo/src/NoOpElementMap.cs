/// <summary>
/// Names an element and its namespace for scripts but registers no properties, constants or methods
/// for it.
/// </summary>
internal sealed class NoOpElementMap : StylePropertyGroupBase<NoOpElement>
{
    public override string ElementName()
    {
        return ResourceStrings.GetString(990690497);
    }

    public override string NamespaceUri()
    {
        return ResourceStrings.GetString(990690106);
    }

    protected override void DefineProperties(PropertyCollectionBase<NoOpElement>.PropertyRegistrar a)
    {
    }
}
