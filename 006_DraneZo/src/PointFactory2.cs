/// <summary>
/// CreateInitial builds an absolute move segment from two floats; CreateSubsequent builds a
/// FloatPoint3.
/// </summary>
internal sealed class PointFactory2 : DualFloatOperation
{
    protected override PathSeg CreateInitial(float a, float b) => new MoveToAbsSegment(a, b);

    protected override PathSeg CreateSubsequent(float a, float b) => new FloatPoint3(a, b);
}
