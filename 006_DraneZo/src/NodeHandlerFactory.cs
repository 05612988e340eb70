/// <summary>
/// Picks a handler for the given metrics. It uses the document's handler when the style's document
/// exists and is enabled, otherwise a DeflateHandler when the fill pattern is a DeflateSource, and
/// otherwise a DefaultHandler.
/// </summary>
internal sealed class NodeHandlerFactory
{
    public static IFlagSource2 CreateHandler(FontMetrics2 metrics)
    {
        ITableLayout layout = metrics.GetStyle();
        if (layout.GetDocument() != null)
        {
            if (layout.GetDocument().IsEnabled)
            {
                return DocumentHandlers.Create(metrics);
            }
        }
        if (metrics.FillPattern() is DeflateSource)
        {
            return new DeflateHandler(metrics.FillPattern() as DeflateSource);
        }
        return new DefaultHandler();
    }
}
