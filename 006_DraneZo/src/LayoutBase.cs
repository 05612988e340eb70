/// <summary>
/// Requires subclasses to render with a graphics factory, properties and a print session.
/// </summary>
internal abstract class LayoutBase : FilterPrimitive {
    public abstract void Render(IGraphicsFactory factory, IPropertySet properties, IPrintSession session);
}
