/// <summary>
/// Abstract base whose only member builds a yw layout from compression and shape factories and a
/// BrowserWindow.
/// </summary>
internal abstract class LayoutBase
{
    internal abstract yw CreateLayout(ICompressionFactory compressionFactory, IShapeFactory shapeFactory, BrowserWindow window);

}
