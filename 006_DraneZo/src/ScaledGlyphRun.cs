/*
 * Pairs a byte cursor with a stroke converted from it at factor 1.0. Width reads and writes go to
 * the current stroke, which SetScale can swap out.
 */
using System.Runtime.CompilerServices;

internal sealed class ScaledGlyphRun : IFloatSetting, IProducer<StrokeStyle5>
{
	private IByteCursor source;

	private StrokeStyle5 stroke;

	public ScaledGlyphRun(IByteCursor cursor)
	{
		source = cursor;
		stroke = new StrokeStyle5(GraphicsConverter.ToColor(cursor, 1.0));
	}

	public ScaledGlyphRun(IByteCursor cursor, float width)
		: this(cursor)
	{
		stroke = new StrokeStyle5(GraphicsConverter.ToColor(cursor, 1.0), width);
	}

	[SpecialName]
	public StrokeStyle5 Produce()
	{
		return stroke;
	}

	public void SetScale(StrokeStyle5 style)
	{
		stroke = style;
	}

	[SpecialName]
	public IByteCursor Source()
	{
		return source;
	}

	[SpecialName]
	public float Width()
	{
		return stroke.Width();
	}

	[SpecialName]
	public void Width(float value)
	{
		stroke.Width(value);
	}
}
