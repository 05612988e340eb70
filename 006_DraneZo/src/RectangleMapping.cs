/// <summary>
/// Exposes Rectangle objects to the scripting engine with four read-only members: X, Y, Width and
/// Height. Each member is held as a FormInfo, not a number. Each getter therefore wraps the member
/// through CollectionWrapperFactory instead of converting it with elfy, and returns null when the
/// member is unset.
/// </summary>
internal sealed class RectangleMapping : StylePropertyGroupBase<Rectangle>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990679861);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Description()
	{
		return ResourceStrings.yfi(990676689);
	}

	protected override void RegisterMembers(PropertyCollectionBase<Rectangle>.PropertyRegistrar registrar)
	{
		// X and Y reuse the name keys that Point2 and Vector3 use, so scripts see the same names
		// on all three types.
		registrar.elgc(ResourceStrings.yfi(990437358), ValueKind.ReadOnly, new PropertyGetter<Rectangle, CssValue>(GetX), null);
		registrar.elgc(ResourceStrings.yfi(990437339), ValueKind.ReadOnly, new PropertyGetter<Rectangle, CssValue>(GetY), null);
		registrar.elgc(ResourceStrings.yfi(990438813), ValueKind.ReadOnly, new PropertyGetter<Rectangle, CssValue>(GetWidth), null);
		registrar.elgc(ResourceStrings.yfi(990439405), ValueKind.ReadOnly, new PropertyGetter<Rectangle, CssValue>(GetHeight), null);
	}

	private CssValue GetX(Rectangle rectangle)
	{
		// A null member yields a null CssValue instead of an exception.
		FormInfo value = rectangle.X;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetY(Rectangle rectangle)
	{
		FormInfo value = rectangle.Y;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetWidth(Rectangle rectangle)
	{
		FormInfo value = rectangle.Width;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetHeight(Rectangle rectangle)
	{
		FormInfo value = rectangle.Height;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}
}
