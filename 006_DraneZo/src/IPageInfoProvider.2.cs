/// <summary>
/// Exposes info, style and layout objects, plus a try-pattern layout factory.
/// </summary>
internal interface IPageInfoProvider
{
    uuj GetInfo();
    ayy GetStyle();
    sjn GetLayout();
    bool TryCreateLayout(ICompressionFactory factory, IShapeFactory2 shapeFactory, char c, IContextInfo context, out ITextLayout layout);
}
