/// <summary>
/// Merges in path canvases or other mergeables, checks acceptance against a graphics context, and
/// clones.
/// </summary>
internal interface IMergeable
{
    void Merge(IPathCanvas p0);
    void Merge(IMergeable p0);
    bool CanAccept(IGraphicsContext6 p0);
    bool CanReceive(IGraphicsContext6 p0);
    IMergeable Clone();
}
