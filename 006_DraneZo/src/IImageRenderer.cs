/*
 * Draws an Image using a property bag, either attempted with a success flag or drawn into given
 * bounds.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Runtime.CompilerServices;

internal interface IImageRenderer : ITypeInfo
{
	bool TryDraw(IPropertyBag2 properties, System.Drawing.Image image);

	void Draw(IPropertyBag2 properties, System.Drawing.Image image, Rectangle bounds);
}
