/// <summary>
/// Draws child scene nodes clipped to a rectangle taken from the map's X, Y, Width and Height
/// entries, and strokes after all children have rendered. OffsetY shifts that rectangle vertically
/// without resizing it. Layout passes the shared key and map through each child by reference.
/// </summary>
internal sealed class BoundedNodeGroup : SceneNode {
    private System.Drawing.RectangleF bounds;
    internal BoundedNodeGroup(ObjectMap map) : base(map) {
        bounds = new System.Drawing.RectangleF((float)map[StyleKey.X], (float)map[StyleKey.Y], (float)map[StyleKey.Width], (float)map[StyleKey.Height]);
    }
    internal void OffsetY(float offset) {
        bounds = new System.Drawing.RectangleF(bounds.X, bounds.Y + offset, bounds.Width, bounds.Height);
    }
    internal override void Render(IGraphicsOps graphics) {
        graphics.ClipToRect(bounds);
        foreach (SceneNode child in this) {
            child.Render(graphics);
        }
        graphics.Stroke();
    }
    internal override void Layout(ref ElementKey key, ref ObjectMap map) {
        foreach (SceneNode child in this) {
            child.Layout(ref key, ref map);
        }
    }
}
