/// <summary>
/// Renders an element while a state is pushed on the context's buffer. It builds the element from a
/// runner and, when an inner renderer is set, adds that renderer's output as a child. It then
/// passes the element to ecen and returns it. The finally block pops the state even when rendering
/// throws.
/// </summary>
internal sealed class WrappingProcessor : RendererBase2
{
    private LayoutRenderer inner;
    public override Node5 Process(ProcessingContext context)
    {
        context.GetBuffer().Push(__n229693d1d684bace1d31ca1f());
        try
        {
            PlacedElement placed = CreateRunner(context);
            StyledElement3 element = GetLayout().gbwh(placed);
            if (GetInner() != null)
            {
                element.AddChild(GetInner().RenderLayout(context, __n229693d1d684bace1d31ca1f().cfoy(), placed));
            }

            ecen(context.GetBuffer(), element);
            return element;
        }
        finally
        {
            context.GetBuffer().PopState();
        }
    }

    public LayoutRenderer GetInner()
    {
        return inner;
    }

    public void SetInner(LayoutRenderer value)
    {
        inner = value;
    }
}
