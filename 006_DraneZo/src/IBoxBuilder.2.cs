/// <summary>
/// Contract for building boxes as text metrics, either from a resource provider or from a size and
/// unit with a style and optional options. It also gives access to a layout context, selects items
/// by name with a flag, and applies layout constraint, flow and hints to a style to return a new
/// style.
/// </summary>
internal interface IBoxBuilder
{
    ITextMetrics BuildBox(IResourceProvider p0, BoxStyle p1);
    ITextMetrics BuildBox(float p0, BoxUnit p1, BoxStyle p2);
    ITextMetrics BuildBox(float p0, BoxUnit p1, BoxStyle p2, BoxOptions p3);
    IRecordParser GetLayoutContext();
    IMetadataSource SelectItems(string[] p0, bool p1);
    BoxStyle ApplyLayout(BoxStyle p0, LayoutConstraint p1, LayoutFlow p2, LayoutHints p3);
}
