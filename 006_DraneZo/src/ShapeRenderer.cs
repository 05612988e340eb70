/// <summary>
/// ShapeBase subclass whose derived types render into a RenderContext.
/// </summary>
internal abstract class ShapeRenderer : ShapeBase
{
    internal abstract void   Render(RenderContext context);
}
