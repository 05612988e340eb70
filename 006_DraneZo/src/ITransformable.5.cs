/// <summary>
/// Applies a transform to a path builder, with an overload that takes a scale.
/// </summary>
internal interface ITransformable
{
    void ApplyTransform(IPathBuilder2 path);
    void ApplyTransform(IPathBuilder2 path, float scale);
}
