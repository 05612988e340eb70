/*
 * Creates a solid brush for a render target at an opacity, and tries to report a size.
 */
using System.Drawing;

internal interface IPaintSurface
{
	IResourceType CreateSolidBrush(Color color, IRenderTarget target, float opacity);

	bool TryGetSize(out SizeF size);
}
