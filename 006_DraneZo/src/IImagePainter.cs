/// <summary>
/// Paints a whole image, or one rectangle of it, through a property bag.
/// </summary>
internal interface IImagePainter : ITypeInfo
{
	bool Paint(IPropertyBag2 handler, global::System.Drawing.Image image);

	void PaintRegion(IPropertyBag2 handler, global::System.Drawing.Image image, global::System.Drawing.Rectangle rect);
}
