/*
 * Disposable element with an IPathBuilder5 bounds object and a PointF location, both of which can
 * be read and set.
 */
using System;
using System.Drawing;

interface IPositionedElement : IDashPattern, IConnectionContext, TextureHandle, IDisposable
{
	IPathBuilder5 GetBounds();

	void SetBounds(IPathBuilder5 p0);

	PointF GetLocation();

	void SetLocation(PointF p0);
}
