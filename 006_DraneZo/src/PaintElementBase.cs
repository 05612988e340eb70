/// <summary>
/// Abstract hsl whose Paint draws a node with a graphics surface and a canvas.
/// </summary>
internal abstract class PaintElementBase : hsl
{
    public abstract void Paint(IGraphicsSurface surface, INode2 node, IGraphicsCanvas2 canvas);
}
