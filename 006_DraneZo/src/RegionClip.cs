/*
 * Wraps a System.Drawing.Region as a clip that is narrowed by intersecting it with a path
 * builder's produced path or another clip's region. SetRegion replaces the region and
 * IntersectWith changes it in place. Clone builds a new wrapper around Region.Clone, so
 * intersections on the copy leave this clip unchanged. The empty and infinite tests reject null
 * and otherwise are not supported.
 */
using System;
using System.Drawing;

internal sealed class RegionClip : IRelativeLocation, IProducer<System.Drawing.Region>
{
    private System.Drawing.Region region;

    /// <summary>
    /// A Region built with no arguments is infinite, so the first intersection sets the clip area.
    /// </summary>
    public RegionClip()
    {
        region = new System.Drawing.Region();
    }

    private RegionClip(System.Drawing.Region clip)
    {
        region = clip;
    }

    public System.Drawing.Region Produce()
    {
        // The same object is returned each time, so later intersections also show in a region a
        // caller already holds.
        return region;
    }

    public void SetRegion(System.Drawing.Region value)
    {
        region = value;
    }

    public void IntersectWith(IPathBuilder7 o)
    {
        // A null argument leaves the clip as it is.
        if (o == null)
            return;

        region.Intersect((o as GraphicsPathBuilder2).Produce());
    }

    public void IntersectWith(IRelativeLocation o)
    {
        if (o == null)
            return;

        region.Intersect((o as RegionClip).Produce());
    }

    public bool TestEmpty(IPageContext2 shape)
    {
        if (shape == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581115421));
        throw new NotSupportedException();
    }

    public bool TestInfinite(IPageContext2 shape)
    {
        if (shape == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581115414));
        throw new NotSupportedException();
    }

    public IRelativeLocation Clone()
    {
        return new RegionClip(region.Clone());
    }
}
