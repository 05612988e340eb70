/*
 * Wraps a mutable GDI+ Region, infinite when built with no argument, which IntersectWith narrows
 * in place by a path builder or by another RegionShape. Null arguments leave the region unchanged,
 * and the casts require those concrete types.
 */
using System;
using System.Drawing;

internal sealed class RegionShape : IRelativeLocation, IProducer<Region>
{
	private Region region;

	public RegionShape()
	{
		region = new Region();
	}

	private RegionShape(Region region)
	{
		this.region = region;
	}

	public Region Produce()
	{
		return region;
	}

	public void SetRegion(Region region)
	{
		this.region = region;
	}

	public void IntersectWith(IPathBuilder7 builder)
	{
		if (builder == null)
		{
			return;
		}
		region.Intersect((builder as GraphicsPathBuilder2).Produce());
	}

	public void IntersectWith(IRelativeLocation location)
	{
		if (location == null)
		{
			return;
		}
		region.Intersect((location as RegionShape).Produce());
	}

	/// <summary>
	/// Emptiness and infiniteness are measured against the context's Graphics, so the context must
	/// be a GraphicsRenderer2.
	/// </summary>
	public bool TestEmpty(IPageContext2 context)
	{
		if (context == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581116367));
		}
		return region.IsEmpty(((GraphicsRenderer2)context).GetGraphics());
	}

	public bool TestInfinite(IPageContext2 context)
	{
		if (context == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581116352));
		}
		return region.IsInfinite(((GraphicsRenderer2)context).GetGraphics());
	}

	/// <summary>
	/// The copy owns its own region, so later intersections on one object leave the other alone.
	/// </summary>
	public IRelativeLocation Clone()
	{
		return new RegionShape(region.Clone());
	}
}
