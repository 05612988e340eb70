/// <summary>
/// Exposes Vector3 objects to the scripting engine with three read-only components, X, Y and Z.
/// Each component is a FormInfo. Its getter returns null when the component is missing and
/// otherwise wraps it with CollectionWrapperFactory.eyxp, using eeiq, and then eyxn.
/// </summary>
internal sealed class Vector3Mapping : StylePropertyGroupBase<Vector3>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990680668);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Description()
	{
		return ResourceStrings.yfi(990675499);
	}

	protected override void RegisterMembers(PropertyCollectionBase<Vector3>.PropertyRegistrar registrar)
	{
		// No setters are passed, so scripts can read these components but cannot assign them.
		registrar.elgc(ResourceStrings.yfi(990437358), ValueKind.ReadOnly, new PropertyGetter<Vector3, CssValue>(GetX), null);
		registrar.elgc(ResourceStrings.yfi(990437339), ValueKind.ReadOnly, new PropertyGetter<Vector3, CssValue>(GetY), null);
		registrar.elgc(ResourceStrings.yfi(990384870), ValueKind.ReadOnly, new PropertyGetter<Vector3, CssValue>(GetZ), null);
	}

	private CssValue GetX(Vector3 vector)
	{
		FormInfo value = vector.X;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetY(Vector3 vector)
	{
		FormInfo value = vector.Y;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetZ(Vector3 vector)
	{
		FormInfo value = vector.Z;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}
}
