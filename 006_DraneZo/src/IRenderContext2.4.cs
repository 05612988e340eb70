/*
 * Cloneable, disposable render context that exposes state, brush, element, style, layout, edges,
 * viewport and areas, with a dirty flag and an enable switch. TryRender takes options, a target
 * and a CancellationToken, and returns output bytes and an image through out parameters.
 */
using System;
using System.Drawing;
using System.Threading;

internal interface IRenderContext2 : IReaderSource, IDisposable, IClipSource
{
	IRenderContext2 Clone();

	GraphicsStateValue GetState();

	IStyleHost GetBrush();

	CodeEntry GetElement();

	ICssStyleDeclaration GetStyle();

	bool IsDirty();

	void SetDirty(bool dirty);

	IGraphicsState3 GetLayout();

	EdgeValue GetLeftEdge();

	EdgeValue GetRightEdge();

	IImageRenderer GetViewport();

	RectangleF GetArea(bool includeBorder);

	RectangleF GetBoundingBox();

	RectangleF GetClipArea();

	bool TryRender(RenderOptions2 options, RenderTarget target, out byte[] data, out ImageBytes image, CancellationToken cancellationToken);

	bool HasContent();

	void SetEnabled(bool enabled);
}
