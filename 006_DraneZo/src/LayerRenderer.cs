/// <summary>
/// uhc subtype that renders a layout node's layer from an image context onto an IGraphicsContext3.
/// </summary>
internal abstract class LayerRenderer : uhc
{
  public abstract void RenderLayer(IImageContext image, LayoutNode node, IGraphicsContext3 context);
}
