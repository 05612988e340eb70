/// <summary>
/// Publishes five read-only values of a LightingFilter to the style layer: its In1 input, surface
/// scale, diffuse constant and two kernel unit lengths. Every getter has the same shape. It takes
/// the FormInfo from the filter and returns null if it is absent. Otherwise it wraps it through
/// CollectionWrapperFactory with the current context and returns the wrapped value. Nothing here
/// writes to the filter.
/// </summary>
internal sealed class LightingFilterSchema : StylePropertyGroupBase<LightingFilter>
{
	public override string GetElementName()
	{
		return ResourceStrings.Get(990681527);
	}

	public override string GetElementNamespace()
	{
		return ResourceStrings.Get(990675499);
	}

	/// <summary>
	/// All five bindings pass null as the setter with ValueKind.ReadOnly. The namespace resource ID
	/// is the same one DistantLightSchema uses.
	/// </summary>
	protected override void DefineAttributes(PropertyCollectionBase<LightingFilter>.PropertyRegistrar registrar)
	{
		registrar.AddProperty(ResourceStrings.Get(990682598), ValueKind.ReadOnly, GetIn1, null);
		registrar.AddProperty(ResourceStrings.Get(990681489), ValueKind.ReadOnly, GetSurfaceScale, null);
		registrar.AddProperty(ResourceStrings.Get(990681484), ValueKind.ReadOnly, GetDiffuseConstant, null);
		registrar.AddProperty(ResourceStrings.Get(990681355), ValueKind.ReadOnly, GetKernelUnitLengthX, null);
		registrar.AddProperty(ResourceStrings.Get(990681443), ValueKind.ReadOnly, GetKernelUnitLengthY, null);
	}

	private CssValue GetIn1(LightingFilter filter)
	{
		FormInfo input = filter.In1;
		if (input == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(input, GetContext()).GetValue();
	}

	private CssValue GetSurfaceScale(LightingFilter filter)
	{
		FormInfo surfaceScale = filter.SurfaceScale;
		if (surfaceScale == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(surfaceScale, GetContext()).GetValue();
	}

	private CssValue GetDiffuseConstant(LightingFilter filter)
	{
		FormInfo diffuseConstant = filter.DiffuseConstant;
		if (diffuseConstant == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(diffuseConstant, GetContext()).GetValue();
	}

	/// <summary>
	/// The X and Y lengths are read as separate FormInfo values and can be null independently, so
	/// one may be present while the other is not.
	/// </summary>
	private CssValue GetKernelUnitLengthX(LightingFilter filter)
	{
		FormInfo kernelUnitLengthX = filter.KernelUnitLengthX;
		if (kernelUnitLengthX == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(kernelUnitLengthX, GetContext()).GetValue();
	}

	private CssValue GetKernelUnitLengthY(LightingFilter filter)
	{
		FormInfo kernelUnitLengthY = filter.KernelUnitLengthY;
		if (kernelUnitLengthY == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(kernelUnitLengthY, GetContext()).GetValue();
	}
}
