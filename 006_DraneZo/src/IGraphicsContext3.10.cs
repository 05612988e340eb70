/*
 * Disposable, COM-visible factory for brushes, pens, gradients and paths; a gradient takes bounds
 * and pens as stops, and a path is created empty, from another path, or from six elements in
 * System.Drawing matrix order m11, m12, m21, m22, dx, dy.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IGraphicsContext3 : IDisposable
{
	BrushHandle CreateBrush(Color color);

	IBoundedElement CreateGradient(RectangleF bounds, PenHandle[] stops);

	IPathContext2 CreatePath(IPathContext2 source);

	IPathContext2 CreatePath(float m11, float m12, float m21, float m22, float dx, float dy);

	IPathContext2 CreatePath();

	PenHandle CreatePen(Color color, float width);
}
