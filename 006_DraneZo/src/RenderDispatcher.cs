/// <summary>
/// Both Render overloads forward straight to RenderHelper.bdoc. The options overload also passes a
/// new DefaultRenderOptions ahead of the caller's options, while the context overload passes the
/// context through.
/// </summary>
internal sealed class RenderDispatcher : FactoryBase, IRenderer
{
    public void Render(IRenderingSession session, System.Threading.CancellationToken token, IRenderOptions renderOptions, params SvgElement[] elements)
    {
        RenderHelper.bdoc(session, new DefaultRenderOptions(), token, renderOptions, elements);
    }

    public void Render(IRenderingSession session, System.Threading.CancellationToken token, IRenderContext3 context, params SvgElement[] elements)
    {
        RenderHelper.bdoc(session, token, context, elements);
    }
}
