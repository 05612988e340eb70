/*
 * Returns a fixed pair of extents, 300 and 150 converted by ToPoints for the version given at
 * construction; ResolveRange ignores its length.
 */
using System;

internal sealed class ScaledExtentsProvider : PointScaler
{
    private float? primaryExtent = 0;

    private float? secondaryExtent = 0;

    public ScaledExtentsProvider(int version)
    {
        primaryExtent = ToPoints(300f, version);
        secondaryExtent = ToPoints(150f, version);
    }

    public override Tuple<float?, float?> ResolveRange(float length)
    {
        return Tuple.Create(primaryExtent, secondaryExtent);
    }
}
