/// <summary>
/// Applies a style to an IPathWriter2, either unscaled or with a float scale.
/// </summary>
internal interface IStyleApplier
{
    void ApplyStyle(IPathWriter2 writer);
    void ApplyStyle(IPathWriter2 writer, float scale);
}
