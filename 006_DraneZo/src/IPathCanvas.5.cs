/*
 * Path and paint contract. Paths are built with NewPath, MoveTo, AddRectangle and AddPath and
 * closed with ClosePath. Stroke, Fill, Clip and Discard are the painting calls, and Save and
 * Restore sit alongside state setters for line width, cap, miter limit, color space and paint.
 * Text goes between BeginText and EndText around ShowText, and images, region tables and resource
 * maps can also be passed in. Many calls take an egd as their last argument.
 */
using System.Collections.Generic;
using System.Drawing;

interface IPathCanvas
{
	void SetFillMode(int p0);

	void ClosePath();

	void MoveTo(float p0, float p1);

	void MoveToWithState(float p0, float p1, egd p2);

	void Stroke();

	void AddRectangle(float p0, float p1, float p2, float p3);

	void AddRectangleShape(egd p0);

	void Fill();

	void FillRectangle(RectangleF p0);

	void Clip();

	void ShowText(pdd p0, string p1);

	void BeginText();

	void AddPath(egd p0);

	void EndText();

	void SetLineWidth(float p0, egd p1);

	void Save();

	void SetColorSpace(hma p0);

	void Restore();

	void SetGraphicsState(sav p0);

	void Flatten();

	void SetMiterLimit(float p0, egd p1, bool p2);

	void Discard();

	void SetLineCap(int p0, egd p1);

	void SetFontName(string p0, egd p1);

	void DrawImage(PointF p0, SizeF p1, byte[] p2, bool p3, bool p4, bool p5, egd p6);

	void ApplyResources(oxx p0, Dictionary<LineSegment, int> p1);

	void SetPaint(egd p0);

	void NewPath();

	void SetRegions(IDictionary<int, List<RectangleF>> p0);

	void SetNestedRegions(IDictionary<int, IDictionary<hma, RectangleF>> p0);
}
