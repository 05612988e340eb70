/*
 * Extends IColorTable2 with a settable IFillable fill and a PointF origin.
 */
using System;
using System.Drawing;

internal interface IOriginHolder : IColorTable2, ICanvasState, IDocumentEntry, IDisposable
{
	IFillable GetFill();
	void SetFill(IFillable fill);
	PointF GetOrigin();
	void SetOrigin(PointF origin);
}
