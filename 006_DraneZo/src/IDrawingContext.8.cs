/*
 * Drawing settings holder covering style index, visibility, fill, width, height, brush and pen. It
 * also keeps a brush table keyed by int, which can be searched by index or matched from a
 * Constraint. Begin, End and Reset are its lifecycle calls, and Transform maps an xak.
 */
using System.Collections.Generic;

interface IDrawingContext
{
	void SetStyleIndex(int p0);

	bool IsVisible();

	void SetVisible(bool p0);

	void SetFilled(bool p0);

	int GetWidth();

	void SetWidth(int p0);

	ecn GetBrush();

	void SetBrush(ecn p0);

	int GetHeight();

	void SetHeight(int p0);

	Constraint GetPen();

	void SetPen(Constraint p0);

	void SetData(byte[] p0);

	void SetOffset(float p0, float p1);

	void Reset();

	void Begin();

	void End();

	IDictionary<int, ecn> GetBrushes();

	ecn GetBrushAt(int p0);

	ecn FindBrush(Constraint p0);

	xak Transform(xak p0);
}
