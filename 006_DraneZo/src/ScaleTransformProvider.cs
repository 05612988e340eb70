/*
 * Builds a matrix from the context's client bounds with values width, 0, 0, height, 0, 0: a pure
 * scale with no offset.
 */
using System.Drawing;

internal sealed class ScaleTransformProvider : ILayoutBuilder
{
	public IMatrix BuildLayout(IRenderingSession session, IRenderContext3 context)
	{
		RectangleF rectangleF = context.Clone().GetClientBounds();
		return ((IGraphicsBackend)context.GetBorder()).CreateMatrix(rectangleF.Width, 0f, 0f, rectangleF.Height, 0f, 0f);
	}
}
