/// <summary>
/// Publishes a DistantLight's azimuth and elevation as read-only style properties. Each getter
/// takes the FormInfo from the light and returns null when it is absent. Otherwise it wraps the
/// FormInfo with the current context and returns the wrapped value.
/// </summary>
internal sealed class DistantLightSchema : StylePropertyGroupBase<DistantLight>
{
	public override string GetElementName()
	{
		return ResourceStrings.Get(990681130);
	}

	public override string GetElementNamespace()
	{
		return ResourceStrings.Get(990675499);
	}

	protected override void DefineAttributes(PropertyCollectionBase<DistantLight>.PropertyRegistrar registrar)
	{
		registrar.AddProperty(ResourceStrings.Get(990503514), ValueKind.ReadOnly, GetAzimuth, null);
		registrar.AddProperty(ResourceStrings.Get(990460442), ValueKind.ReadOnly, GetElevation, null);
	}

	/// <summary>
	/// No setter is registered, so neither value can be written through this group.
	/// </summary>
	private CssValue GetAzimuth(DistantLight light)
	{
		FormInfo azimuth = light.Azimuth;
		if (azimuth == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(azimuth, GetContext()).GetValue();
	}

	private CssValue GetElevation(DistantLight light)
	{
		FormInfo elevation = light.Elevation;
		if (elevation == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(elevation, GetContext()).GetValue();
	}
}
