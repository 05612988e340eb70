/// <summary>
/// Exposes the Cx, Cy and R members of a Circle to a script as read-only values, each registered
/// with a null setter. Every getter returns null when its FormInfo member is unset. Otherwise it
/// wraps the member through CollectionWrapperFactory.eyxp(…, eeiq()).eyxn(), the same pattern the
/// operator and XPath result columns use.
/// </summary>
internal sealed class CircleColumns : StylePropertyGroupBase<Circle>
{
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990675630);
	}

	public override string Category()
	{
		return ResourceStrings.yfi(990675589);
	}

	protected override void BuildColumns(PropertyCollectionBase<Circle>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990675710), ValueKind.ReadOnly, new PropertyGetter<Circle, CssValue>(GetCx), null);
		registrar.elgc(ResourceStrings.yfi(990460972), ValueKind.ReadOnly, new PropertyGetter<Circle, CssValue>(GetCy), null);
		registrar.elgc(ResourceStrings.yfi(990431164), ValueKind.ReadOnly, new PropertyGetter<Circle, CssValue>(GetR), null);
	}

	private CssValue GetCx(Circle circle)
	{
		FormInfo value = circle.Cx;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetCy(Circle circle)
	{
		FormInfo value = circle.Cy;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetR(Circle circle)
	{
		FormInfo value = circle.R;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}
}
