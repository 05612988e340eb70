/// <summary>
/// Applies a stroke, or a stroke width, to a path builder.
/// </summary>
internal interface IStrokeSetter
{
    void SetStroke(IPathBuilder2 builder);

    void SetStrokeWidth(IPathBuilder2 builder, float width);
}
