/// <summary>
/// Abstract renderer that produces an ITextStyle from compression, layout and read contexts.
/// </summary>
abstract class RendererBase
{
    internal abstract ITextStyle Render(ICompressionFactory p0, ILayoutBuilder p1, ReadContext p2);
}
