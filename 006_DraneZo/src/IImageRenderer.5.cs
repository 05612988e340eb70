using System.Drawing;

/// <summary>
/// TryRender reports failure through its bool result, whereas RenderRegion returns nothing and
/// gives callers no such signal.
/// </summary>
internal interface IImageRenderer : IValueDescriptor
{
    /// <summary>
    /// Draws the specified image.
    /// </summary>
    /// <param name="properties">The properties.</param>
    /// <param name="image">The image.</param>
    bool TryRender(IPropertyBag4 properties, Image image);

    /// <summary>
    /// Draws the specified image.
    /// </summary>
    /// <param name="properties">The properties.</param>
    /// <param name="image">The image.</param>
    /// <param name="rectangle">The rectangle.</param>
    void RenderRegion(IPropertyBag4 properties, Image image, Rectangle rectangle);
}
