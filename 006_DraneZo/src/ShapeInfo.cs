/// <summary>
/// Mutable record of an owning collection, an index, a count, a double ratio and a visibility flag.
/// </summary>
internal sealed class ShapeInfo
{
    public AnnotationCollection2 Owner;
    public int Index;
    public int Count;
    public double Ratio;
    public bool IsVisible;
}
