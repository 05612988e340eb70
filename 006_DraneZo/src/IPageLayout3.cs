/// <summary>
/// Lays out a page context into a graphics state, with begin, end, measure and place steps.
/// </summary>
internal interface IPageLayout3
{
    IGraphicsState4 Layout(IPageContext context, IResourceScope scope, LayoutOptions options, bool force);
    void BeginLayout();
    void EndLayout();
    void Measure();
    void Place(IGraphicsState4 state);
}
