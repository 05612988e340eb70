/*
 * Exposes Point2 objects to the scripting engine with four read-write float coordinates. Each
 * getter wraps its field with elfy, and each setter unwraps the script value with ajoz and
 * converts it to float. X and Y are set through the named SetX and SetY methods, while X1 and Y1
 * are set by inline delegates with the same body.
 */
using System;

internal sealed class PointMapping : StylePropertyGroupBase<Point2>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990701811);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Description()
	{
		return ResourceStrings.yfi(990702064);
	}

	protected override void RegisterMembers(PropertyCollectionBase<Point2>.PropertyRegistrar registrar)
	{
		// X and Y use the same name keys as the X and Y members of Vector3Mapping and
		// RectangleMapping.
		registrar.elgc(ResourceStrings.yfi(990437358), ValueKind.ReadWrite, new PropertyGetter<Point2, CssValue>(GetX), new PropertySetter<Point2, CssValue>(SetX));
		registrar.elgc(ResourceStrings.yfi(990437339), ValueKind.ReadWrite, new PropertyGetter<Point2, CssValue>(GetY), new PropertySetter<Point2, CssValue>(SetY));
		registrar.elgc(ResourceStrings.yfi(990679284), ValueKind.ReadWrite, new PropertyGetter<Point2, CssValue>(GetX1), new PropertySetter<Point2, CssValue>(delegate(Point2 point, CssValue value)
		{
			point.X1 = (float)System.Convert.ChangeType(value.ajoz(), typeof(float));
		}));
		registrar.elgc(ResourceStrings.yfi(990679293), ValueKind.ReadWrite, new PropertyGetter<Point2, CssValue>(GetY1), new PropertySetter<Point2, CssValue>(delegate(Point2 point, CssValue value)
		{
			point.Y1 = (float)System.Convert.ChangeType(value.ajoz(), typeof(float));
		}));
	}

	private CssValue GetX(Point2 point)
	{
		return elfy(point.X);
	}

	private void SetX(Point2 point, CssValue value)
	{
		// ChangeType to float narrows doubles to single precision and parses strings with the
		// current culture. As a result, "1.5" throws FormatException where the decimal separator
		// is a comma.
		point.X = (float)System.Convert.ChangeType(value.ajoz(), typeof(float));
	}

	private CssValue GetY(Point2 point)
	{
		return elfy(point.Y);
	}

	private void SetY(Point2 point, CssValue value)
	{
		point.Y = (float)System.Convert.ChangeType(value.ajoz(), typeof(float));
	}

	private CssValue GetX1(Point2 point)
	{
		return elfy(point.X1);
	}

	private void SetX1(Point2 point, CssValue value)
	{
		point.X1 = (float)System.Convert.ChangeType(value.ajoz(), typeof(float));
	}

	private CssValue GetY1(Point2 point)
	{
		return elfy(point.Y1);
	}

	private void SetY1(Point2 point, CssValue value)
	{
		point.Y1 = (float)System.Convert.ChangeType(value.ajoz(), typeof(float));
	}
}
