/// <summary>
/// Drawing contract whose three Draw overloads return a LayoutKind, working either from a factory
/// or from a sized glyph run with optional DrawOptions. It also parses item lists and transforms
/// font metrics by variant, features and axes.
/// </summary>
interface IDrawingBuilder2
{
    LayoutKind Draw(IFactory2 factory, IFontMetrics metrics);
    LayoutKind Draw(float size, GlyphRun run, IFontMetrics metrics);
    LayoutKind Draw(float size, GlyphRun run, IFontMetrics metrics, DrawOptions options);
    IParser2 GetCanvas();
    IItemCatalog ParseList(string[] items, bool strict);
    IFontMetrics Transform(IFontMetrics metrics, FontVariant variant, FontFeatures features, FontAxes axes);
}
