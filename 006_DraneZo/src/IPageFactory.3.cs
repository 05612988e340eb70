/// <summary>
/// Creates pages and sections from a PageContext and a DrawCommand, and creates event listeners
/// from an EventSource with either a name or a state object.
/// </summary>
interface IPageFactory
{
    ColorSpaceInput CreatePage(PageContext context, DrawCommand command);
    ISectionBuilder CreateSection(PageContext context, DrawCommand command);
    IEventListener CreateListener(EventSource source, string name);
    IEventListener CreateListener(EventSource source, object state);
}
