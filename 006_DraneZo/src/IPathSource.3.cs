/*
 * Path source whose indexed queries return segments, sub-paths, lengths, set flags and index
 * mappings. It also exposes whole-path bounds, extent, full path, start and end points, a settable
 * point moved by Move, and a total count.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathSource
{
	PointF GetPoint();

	float[] GetSteps();

	dxx GetSegment(int p0);

	GraphicsPath GetPathAt(int p0);

	RectangleF GetBounds();

	RectangleF GetExtent();

	GraphicsPath GetFullPath();

	PointF GetStartPoint();

	PointF GetEndPoint();

	void SetPoint(PointF p0);

	void Move(float p0, float p1, bool p2);

	bool IsSet(int p0);

	abca GetInfo();

	float GetLengthAt(int p0);

	GraphicsPath GetSubPath(int p0, int p1);

	int GetIndexOf(int p0);

	int GetTotal();

	int Compare(int p0, int p1);
}
