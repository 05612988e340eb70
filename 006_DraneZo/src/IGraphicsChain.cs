/// <summary>
/// Fluent contract: every method returns an IGraphicsChain. Calls that set the source, target,
/// brush and pen can therefore be chained with translate, rotate, scale, skew, crop and clip.
/// </summary>
internal interface IGraphicsChain : IStyleFactory2 {
    IGraphicsChain WithSource(IPixelBuffer buffer);
    IGraphicsChain WithTarget(IPixelBuffer buffer);
    IGraphicsChain WithBrush(IItemSource source);
    IGraphicsChain WithPen(IItemSource source);
    IGraphicsChain Translate(double x, double y, double z);
    IGraphicsChain Rotate(double angle, double x, double y);
    IGraphicsChain Scale(double factor);
    IGraphicsChain Skew(double angle);
    IGraphicsChain Crop(double x, double y, double width, double height);
    IGraphicsChain Clip(double x, double y, double width, double height);
}
