/// <summary>
/// Ignores the session and returns the path builder obtained from the canvas's surface.
/// </summary>
internal sealed class NodeResolver4 : IPrinter
{
    public IPathBuilder4 Print(IResourceSession session, Canvas canvas) { return canvas.GetSurface().__nd82e6fc4cb82326b43deda3c(); }
}
