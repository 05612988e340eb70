/// <summary>
/// Applies a pen to an IPathSink, optionally with an extra float argument.
/// </summary>
internal interface IStrokeStyle
{
    void ApplyPen(IPathSink p0);

    void ApplyPen(IPathSink p0, float p1);
}
