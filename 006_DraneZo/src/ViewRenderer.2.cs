/// <summary>
/// Abstract pib subclass that renders a view through a graphics factory and context.
/// </summary>
internal abstract class ViewRenderer : pib
{
    public abstract void Render(IGraphicsFactory factory, wsx view, IGraphicsContext2 context);
}
