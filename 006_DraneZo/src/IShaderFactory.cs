/*
 * Creates an IBrushBase from a color, a page context and an opacity, and can report a size.
 */
using System.Drawing;

internal interface IShaderFactory
{
	IBrushBase CreateShader(Color color, IPageContext2 context, float opacity);

	bool TryGetSize(out SizeF size);
}
