/// <summary>
/// Gives a preview element a script-facing name and namespace but registers no properties or
/// methods, so script sees nothing beyond its identity.
/// </summary>
internal sealed class PassThroughHandler : StylePropertyGroupBase<PreviewElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.GetString(990682670);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.GetString(990682631);
	}

	protected override void RegisterHandlers(PropertyCollectionBase<PreviewElement>.PropertyRegistrar registrar)
	{
	}
}
