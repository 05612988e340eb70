/*
 * Exposes a Point's X coordinate as one read-write property, read through ToCssValue and written
 * back after conversion to float.
 */
using System;

internal sealed class PointXSchema : StylePropertyGroupBase<Point>
{
	public override string GetElementName()
	{
		return ResourceStrings.Get(990701461);
	}

	public override string GetElementNamespace()
	{
		return ResourceStrings.Get(990702064);
	}

	protected override void DefineAttributes(PropertyCollectionBase<Point>.PropertyRegistrar registrar)
	{
		registrar.AddProperty(ResourceStrings.Get(990437358), ValueKind.ReadWrite, GetX, SetX);
	}

	private CssValue GetX(Point point)
	{
		return ToCssValue(point.X);
	}

	/// <summary>
	/// A string such as "2.5" is parsed with the current culture. A null primitive throws
	/// InvalidCastException, and X is left unchanged.
	/// </summary>
	private void SetX(Point point, CssValue value)
	{
		point.X = (float)Convert.ChangeType(value.GetPrimitiveValue(), typeof(float));
	}
}
