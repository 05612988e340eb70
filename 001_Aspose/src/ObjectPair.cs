/// <summary>
/// Pairs one DrawingObject with one CategoryLabel in two mutable fields.
/// </summary>
internal sealed class ObjectPair
{
    internal DrawingObject Primary;
    internal CategoryLabel Secondary;
    public ObjectPair(DrawingObject primary, CategoryLabel secondary)
    {
        this.Primary = primary;
        this.Secondary = secondary;
    }
}
