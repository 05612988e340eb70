/*
 * Type info that tries to draw an image, or draws it into given bounds.
 */
using System.Drawing;

internal interface IImageDrawer : ITypeInfo
{
	bool TryDrawImage(IPropertyBag properties, Image image);

	void DrawImage(IPropertyBag properties, Image image, Rectangle bounds);
}
