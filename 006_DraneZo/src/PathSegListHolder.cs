/*
 * Collects PathSeg items in insertion order through AddItem; GetValue returns that same list, so
 * later additions show through earlier results.
 */
using System.Collections.Generic;

internal sealed class PathSegListHolder : ValueHolder25<List<PathSeg>>
{
    private readonly List<PathSeg> segments = new List<PathSeg>();

    public PathSegListHolder(DocumentSession2 a) : base(a)
    {
    }

    internal void AddItem(PathSeg a)
    {
        this.segments.Add(a);
    }

    public override List<PathSeg> GetValue()
    {
        return this.segments;
    }
}
