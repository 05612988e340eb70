internal abstract partial class RenderBase2
{
    /// <summary>
    /// Abstract, so every non-abstract subclass must implement it; it maps an IRenderItem to an
    /// IStyleRenderer.
    /// </summary>
    internal abstract IStyleRenderer CreateRenderer(IRenderItem item);
}
