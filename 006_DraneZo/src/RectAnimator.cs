/*
 * Creates a MappingState from a rectangle and a transform. Apply copies X, Y, Width and Height one
 * by one onto the current base rectangle instead of replacing it.
 */
using System;

internal sealed class RectAnimator : ConverterBase4<MappingState, SvgRectangle>
{
	protected override MappingState Create(SvgRectangle value, Func<SvgRectangle, SvgRectangle> transform)
	{
		return new MappingState(value, transform);
	}

	protected override void Apply(SvgRectangle value)
	{
		this.GetTypedValue().BaseVal.X = value.X;
		this.GetTypedValue().BaseVal.Y = value.Y;
		this.GetTypedValue().BaseVal.Width = value.Width;
		this.GetTypedValue().BaseVal.Height = value.Height;
	}
}
