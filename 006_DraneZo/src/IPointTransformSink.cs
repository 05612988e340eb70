/// <summary>
/// Receives a point transform to apply.
/// </summary>
internal interface IPointTransformSink
{
    void Apply(IPointTransform transform);
}
