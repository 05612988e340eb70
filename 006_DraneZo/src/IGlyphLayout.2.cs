/// <summary>
/// Lays out a page tree with an engine. The bounds and measure variants also take a content stream
/// and return a byte cursor, one overload adds a layout region, and Reflow takes no arguments.
/// </summary>
internal interface IGlyphLayout
    {
        IPageTree Layout(IPageTree pages, IEngine engine);

        IByteCursor LayoutWithBounds(IPageTree pages, IEngine engine, ContentStream stream);

        IByteCursor LayoutWithBounds(LayoutRegion region, IPageTree pages, IEngine engine, ContentStream stream);

        IByteCursor Measure(IPageTree pages, IEngine engine, ContentStream stream);

        void Reflow();
    }
