/// <summary>
/// Renders an IDocumentNode to a TextLayout, optionally with LayoutOptions.
/// </summary>
internal interface IRenderer
{
    TextLayout Render(IDocumentNode p0, bool p1);

    TextLayout RenderWithOptions(IDocumentNode p0, bool p1, LayoutOptions p2);
}
