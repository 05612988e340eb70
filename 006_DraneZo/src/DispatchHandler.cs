/// <summary>
/// Renders an element into a target by creating a TreeRenderer and running Render at once.
/// </summary>
internal sealed class DispatchHandler : BuilderBase, IDispatchable
{
    public void Dispatch(DomElement element, Target target)
    {
        TreeRenderer.Create(element, target).Render();
    }
}
