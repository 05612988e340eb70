/*
 * Image drawing contract: TryDrawImage reports success as a bool, while DrawImageClipped also
 * takes a Rectangle. ValidationHandler is a predicate over two longs and a string.
 */
using System.Drawing;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IImageRenderer : ITypedValue
	{
		bool TryDrawImage(IPropertyBag properties, System.Drawing.Image image);

		void DrawImageClipped(IPropertyBag properties, System.Drawing.Image image, System.Drawing.Rectangle bounds);
	}

	internal delegate bool ValidationHandler(long first, long second, string text);
}
