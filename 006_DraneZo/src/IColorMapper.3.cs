/*
 * Contract that creates a brush resource from a color, renderer and opacity, and that may report a
 * size through an out parameter.
 */
using System.Drawing;

internal interface IColorMapper
{
	ITypedResource CreateBrush(Color color, IPageRenderer3 renderer, float opacity);

	bool TryGetSize(out SizeF size);
}
