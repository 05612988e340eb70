/// <summary>
/// Painter contract that exposes a label and three document collections, and draws a labelled value
/// with options. The fill, dash and gradient calls each take a brush list, while fonts are set from
/// plain name strings.
/// </summary>
internal interface IPainter2
{
    ILabelledValue GetLabel();
    IDocumentCollection GetMetrics();
    IDocumentCollection GetLayout();
    IDocumentCollection GetPadding();
    void Draw(ILabelledValue value, DrawOptions options);
    void Fill(IBrushList brushes, IBitmapData data);
    void SetDashes(IBrushList brushes, double[] dashes);
    void SetFonts(string[] fonts);
    void SetGradient(IBrushList brushes, IPathData[] paths);
}
