/// <summary>
/// Abstract brush base; subclasses draw a shape node through a graphics context and a text
/// renderer.
/// </summary>
abstract class DrawingBase : IBrush
{
    public abstract void Draw(IGraphicsContext2 graphics, IShapeNode shape, ITextRenderer2 renderer);
}
