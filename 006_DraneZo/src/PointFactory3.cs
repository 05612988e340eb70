/// <summary>
/// Supplies segments for a two-float operation: CreateInitial builds a RelativeMoveToSegment and
/// CreateSubsequent builds an Angle, both from the given x and y.
/// </summary>
internal sealed class PointFactory3 : DualFloatOperation
{
    protected override PathSeg CreateInitial(float x, float y)
    {
        return new RelativeMoveToSegment(x, y);
    }

    protected override PathSeg CreateSubsequent(float x, float y)
    {
        return new Angle(x, y);
    }
}
