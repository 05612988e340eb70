/*
 * Measures SVG graphics bounds, gets text metrics for elements, and lays out text for a length.
 */
using System.Drawing;

internal interface IGlyphMeasurer
{
	RectangleF MeasureBounds(SvgGraphicsElement element);

	TextMetrics GetMetrics(Element6 element);

	Quantity2 LayoutText(LengthValue length, TextMetrics metrics, string text);
}
