/*
 * Draws a shape's data as a bitmap placed at the shape's bounds, passing three flags and a
 * property map through to the graphics operations, and releases the map and shape when disposed.
 */
using System.Drawing;

internal sealed class PositionedLayer : SceneNode
{
    private readonly bool thirdOption;
    private ShapeSequence shape;
    private readonly bool firstOption;
    private ObjectMap properties;
    private readonly bool secondOption;

    internal PositionedLayer(ShapeSequence shape, bool firstOption, bool secondOption, bool thirdOption, ObjectMap properties)
    {
        this.shape = shape;
        this.firstOption = firstOption;
        this.secondOption = secondOption;
        this.properties = properties;
        // Stores the shape's index in the property map under the z key, so the map must be
        // non-null when the layer is built.
        this.properties.Store(StyleKey.ZId, (object)this.shape.GetIndex());
        this.thirdOption = thirdOption;
    }

    internal override void Layout(ref ElementKey key, ref ObjectMap map)
    {
        // Layout does no work of its own: it forwards key and map by reference to each child in
        // turn, so a change one child makes is seen by the next.
        foreach (SceneNode child in this)
        {
            child.Layout(ref key, ref map);
        }
    }

    internal override void Render(IGraphicsOps ops)
    {
        RectangleF bounds = shape.GetBounds2();
        float left = bounds.Left;
        bounds = shape.GetBounds2();
        PointF location = new PointF(left, bounds.Top);
        bounds = shape.GetBounds2();
        ops.DrawBitmap(location, bounds.Size, shape.GetData(), firstOption, secondOption, thirdOption, properties);
    }

    public override void Dispose()
    {
        properties.Clear();
        properties = null;
        if (shape != null)
        {
            shape.Dispose();
        }
        shape = null;
        base.Dispose();
    }
}
