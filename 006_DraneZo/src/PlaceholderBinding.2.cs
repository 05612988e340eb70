/// <summary>
/// Registers no members, so scripts see only the type and element names, and ElementName uses the
/// same resource key as the style rule binding.
/// </summary>
internal sealed class PlaceholderBinding : StylePropertyGroupBase<Placeholder>
{
	public override string TypeName
	{
		get
		{
			return ResourceStrings.GetString(990687151);
		}
	}
	public override string ElementName
	{
		get
		{
			return ResourceStrings.GetString(990597423);
		}
	}
	protected override void DefineMembers(PropertyCollectionBase<Placeholder>.PropertyRegistrar builder)
	{
	}
}
