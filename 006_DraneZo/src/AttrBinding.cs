/// <summary>
/// Exposes an attribute to scripts with one constant and one read-only owner-element property,
/// which yields null for an attribute that has no owner.
/// </summary>
internal sealed class AttrBinding : StylePropertyGroupBase<Attr>
{
	public override string TypeName
	{
		get
		{
			return ResourceStrings.GetString(990704890);
		}
	}
	protected override void DefineMembers(PropertyCollectionBase<Attr>.PropertyRegistrar builder)
	{
		// Because it is registered as a constant, the number 13 is the same for every attribute
		// and is never read from the attribute itself.
		builder.AddConstant(ResourceStrings.GetString(990704855), CreateNumber(13d));
		builder.AddProperty(ResourceStrings.GetString(990599656), ValueKind.Readable, new PropertyGetter<Attr, CssValue>(GetOwnerElement), null);
	}
	private CssValue GetOwnerElement(Attr attribute)
	{
		FormInfo ownerElement = attribute.OwnerElement;
		if (ownerElement == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(ownerElement, GetContext()).CreateResult();
	}
}
