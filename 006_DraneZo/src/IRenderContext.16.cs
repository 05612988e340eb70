/// <summary>
/// Graphics node that renders a page index into a LayoutBuffer and returns an int, accepts a
/// LayoutCallback, and exposes header, footer and body regions with presence tests and three edges.
/// </summary>
internal interface IRenderContext : IGraphicsNode, ITreeNode
{
    int Render(int pageIndex, LayoutBuffer buffer);
    void Attach(LayoutCallback callback);
    PageRegion GetHeader();
    bool HasHeader();
    PageRegion GetFooter();
    bool HasFooter();
    PageRegion GetBody();
    bool HasBody();
    RegionEdge GetTopEdge();
    RegionEdge GetBottomEdge();
    RegionEdge GetSideEdge();
}
