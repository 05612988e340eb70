/// <summary>
/// Gives PlainElement an element name and namespace but registers no properties, constants or
/// methods.
/// </summary>
internal sealed class EmptyElementSchema : StylePropertyGroupBase<PlainElement>
{
	public override string GetElementName()
	{
		return ResourceStrings.Get(990677526);
	}

	public override string GetElementNamespace()
	{
		return ResourceStrings.Get(990690106);
	}

	protected override void DefineAttributes(PropertyCollectionBase<PlainElement>.PropertyRegistrar registrar)
	{
	}
}
