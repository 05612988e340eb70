/// <summary>
/// A value record base whose subclasses must supply an index lookup by name and rendering to a
/// surface.
/// </summary>
internal abstract class IndexedRecordBase : ValueRecordBase
{
    public abstract override int IndexOf(string name);

    public abstract override void Render(IRenderSurface surface);
}
