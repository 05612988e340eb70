/// <summary>
/// Holds a renderer's geometry, layout, palette and transform, each created on its first get (the
/// palette as an ExpressionRouter). Setting one to null only makes the next get create a fresh
/// default, and SetRenderState replaces the geometry. CreateRunner builds a RenderContext6 from the
/// processing context's source and writer and from the transform. It gives that context the
/// geometry's bounds and the processing context's length as its scale. It then wraps it in a
/// PlacedElement with the geometry's width and height, the palette, the owner and the layout
/// settings.
/// </summary>
internal abstract class RendererBase2 : StyleHostBase
{
    private GeometryCollection layout;
    private IRenderSource palette;
    private ServiceLocator7 transform;
    private ElementGeometry geometry;

    public override ElementGeometry GetGeometry()
    {
        if (geometry == null)
        {
            geometry = new ElementGeometry();
        }
        return geometry;
    }

    public void SetRenderState(ElementGeometry value)
    {
        geometry = value;
    }

    protected PlacedElement CreateRunner(ProcessingContext tD)
    {
        var sv = new RenderContext6(this, tD.GetSource(), tD.GetWriter(), GetTransform());
        sv.SetBounds(GetGeometry().GetBounds());
        sv.SetScale(tD.GetLength());
        return new PlacedElement(GetGeometry().GetWidth(), GetGeometry().GetHeight(), GetPalette(), GetOwner(), sv, GetLayout().GetSettings());
    }

    public GeometryCollection GetLayout()
    {
        if (layout == null)
        {
            layout = new GeometryCollection();
        }
        return layout;
    }

    public void SetLayout(GeometryCollection value)
    {
        layout = value;
    }

    public IRenderSource GetPalette()
    {
        if (palette == null)
        {
            palette = new ExpressionRouter();
        }
        return palette;
    }

    public void SetPalette(IRenderSource value)
    {
        palette = value;
    }

    public ServiceLocator7 GetTransform()
    {
        if (transform == null)
        {
            transform = new ServiceLocator7();
        }
        return transform;
    }

    public void SetTransform(ServiceLocator7 value)
    {
        transform = value;
    }
}
