/// <summary>
/// Writes a page layout using a layout context and a list of layout items.
/// </summary>
internal interface ILayoutWriter
{
    void WriteLayout(PageLayout layout, LayoutContext context, System.Collections.Generic.List<LayoutItem> items);
}
