/*
 * Holds a block with a movable source point, a fixed extent and a byte payload, and dispatches
 * itself to a context visitor.
 */
using System.Runtime.CompilerServices;


internal sealed class LayoutBlock : ParseResult
{
	private FloatPoint2 source;

	private readonly BoundsRect extent;

	private readonly byte[] payload;

	public LayoutBlock(FloatPoint2 source, BoundsRect extent, byte[] payload)
	{
		this.source = source;
		this.extent = extent;
		this.payload = payload;
	}

	public FloatPoint2 GetSource()
	{
		return source;
	}

	public void SetSource(FloatPoint2 source)
	{
		this.source = source;
	}

	public BoundsRect GetExtent()
	{
		return extent;
	}

	/// <summary>
	/// Uses the current source as origin and only the extent's size, so SetSource moves these
	/// bounds.
	/// </summary>
	public BoundsRect GetBounds()
	{
		return new BoundsRect(source.X, source.Y, extent.GetWidth(), extent.GetHeight());
	}

	public byte[] GetPayload()
	{
		return payload;
	}

	public override void Accept(Context4 context)
	{
		context.Visit(this);
	}
}
