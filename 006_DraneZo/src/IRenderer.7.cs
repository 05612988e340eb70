/// <summary>
/// Render draws an ElementBase while reporting through an ICollectionTracker.
/// </summary>
internal interface IRenderer
{
    void Render(ElementBase p0, ICollectionTracker p1);
}
