/*
 * Exposes four float coordinates of a LinePoints object to the binding layer. Each is registered
 * read-write, with a getter that wraps the field via fazb and a setter that converts the incoming
 * value to float.
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class PointMapping : BindingBase<LinePoints>
{
	[SpecialName]
	public override string ElementName()
	{
		return StringTable.xmn(-74637711);
	}

	[SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.xmn(-74637474);
	}

	protected override void RegisterProperties(BindingContext<LinePoints>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74897088), ValueKind.ReadWrite, GetX, SetX);
		builder.fazh(StringTable.xmn(-74897035), ValueKind.ReadWrite, GetY, SetY);
		builder.fazh(StringTable.xmn(-74619302), ValueKind.ReadWrite, GetX1, SetX1);
		builder.fazh(StringTable.xmn(-74619309), ValueKind.ReadWrite, GetY1, SetY1);
	}

	private BindingValue GetX(LinePoints points)
	{
		return fazb(points.X);
	}

	private void SetX(LinePoints points, BindingValue value)
	{
		// Convert.ChangeType turns numbers and numeric strings into float, so the double 1.25
		// becomes 1.25f; a null value throws InvalidCastException and a non-numeric string throws
		// FormatException.
		points.X = (float)Convert.ChangeType(value.abdk(), typeof(float));
	}

	private BindingValue GetY(LinePoints points)
	{
		return fazb(points.Y);
	}

	private void SetY(LinePoints points, BindingValue value)
	{
		points.Y = (float)Convert.ChangeType(value.abdk(), typeof(float));
	}

	private BindingValue GetX1(LinePoints points)
	{
		return fazb(points.X1);
	}

	private void SetX1(LinePoints points, BindingValue value)
	{
		points.X1 = (float)Convert.ChangeType(value.abdk(), typeof(float));
	}

	private BindingValue GetY1(LinePoints points)
	{
		return fazb(points.Y1);
	}

	private void SetY1(LinePoints points, BindingValue value)
	{
		points.Y1 = (float)Convert.ChangeType(value.abdk(), typeof(float));
	}
}
