/// <summary>
/// Subclasses paint with a pattern builder, a node and a text renderer.
/// </summary>
internal abstract class RenderBase : ItemGeometry
{
    public abstract void Paint(IPatternBuilder builder, IElementNode3 node, ITextRenderer2 renderer);
}
