/// <summary>
/// Supplies a point transform and a scale transform.
/// </summary>
internal interface IResourceSource
{
    IPointTransform GetPointTransform();
    IScaleTransform GetScaleTransform();
}
