/// <summary>
/// Layout engine that composes factories from draw commands, resolves style scopes, measures, and
/// supplies a canvas, settings and a content writer.
/// </summary>
interface ILayoutEngine
{
    IElementFactory2 Compose(DrawCommand p0, klg p1);
    IStyleScope Resolve(ColorSpaceInput p0);
    IStyleScope Resolve(DrawCommand p0);
    IEnumerableBase Measure(DrawCommand p0);
    IRenderOptions CreateCanvas();
    IWriterSerializer GetSettings();
    IContentWriter GetContentWriter();
}
