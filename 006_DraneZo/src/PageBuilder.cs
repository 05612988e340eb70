/// <summary>
/// Builds document pages from the parsed source. For each segment of the buffer read with the
/// settings, it adds a page and collects the segment's layers. It then resolves dimensions from the
/// buffer, the segment layer and the first layer's definition (null when there are none). The page
/// is sized through ConvertUnits with 72, every layer is applied and then the segment layer.
/// Annotations are embedded last.
/// </summary>
internal sealed class PageBuilder
{
    private readonly OfdReader parser;
    private readonly ElementDefinition settings;

    internal PageBuilder(OfdReader parser, ElementDefinition settings)
    {
        this.parser = parser;
        this.settings = settings;
    }

    internal void Render(DraneZo.Document document)
    {
        var buffer = parser.GetDocument(settings);
        foreach (var flow in buffer.GetSegments())
        {
            DraneZo.Page page = document.Pages.Add();
            var floatRenderer = new PageLayer(parser, flow, settings);
            var items = floatRenderer.GetLayers();

            ReportDefinition2 spacing = null;
            if (items.Count > 0)
                spacing = items[0].Resolve();

            Margins6 style = PdfHelpers.ResolveFontKey(buffer, floatRenderer.Resolve(), spacing);

            page.SetPageSize(PdfHelpers.ConvertUnits(style.GetRight(), 72), PdfHelpers.ConvertUnits(style.GetBottom(), 72));

            foreach (var item in items)
                item.Apply(style, page);

            floatRenderer.Apply(style, page);

            var layout = new PageFormEmbedder(parser, settings, flow);
            layout.EmbedAnnotations(page, style);
        }
    }
}
