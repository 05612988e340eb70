/// <summary>
/// Draws the queue's element and map in a single DrawMap call and passes layout on to every child.
/// Disposing releases the queue before the base cleanup runs.
/// </summary>
internal sealed class CompositeVisitor : SceneNode {
    private readonly RenderQueue queue;
    internal CompositeVisitor(RenderQueue renderQueue) {
        queue = renderQueue;
    }
    internal override void Render(IGraphicsOps graphics) {
        graphics.DrawMap(queue.GetElement(), queue.GetMap());
    }
    internal override void Layout(ref ElementKey key, ref ObjectMap map) {
        // Key and map are passed by reference, so each child sees any changes made by the children
        // before it.
        foreach (SceneNode child in this) {
            child.Layout(ref key, ref map);
        }
    }
    public override void Dispose() {
        if (queue != null) {
            queue.Dispose();
        }
        base.Dispose();
    }
}
