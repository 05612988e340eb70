/*
 * COM-visible, disposable drawing session. It offers Save and Restore for graphics state and
 * BeginText and EndText for text. Paths are built with MoveToPoint, LineToPoint, AppendRectangle,
 * CurveTo and ClosePath, and finished with Stroke. It also sets fill, stroke and text colors,
 * shows text at a point, draws image bytes into bounds, clips to an element and flushes.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface IGraphicsSession : System.IDisposable
{
	GraphicsStateRef GetGraphicsState();

	PathValue GetPath();

	void Save();

	void Restore();

	void ApplyState(GraphicsStateValue state);

	void BeginText();

	void SetPageSize(SizeF size);

	void EndText();

	bool IntersectsRegion(CodeEntry element, RectangleF region);

	void ApplyClip(CodeEntry element);

	void Flush();

	void MoveToPoint(PointF point);

	void LineToPoint(PointF point);

	void AppendRectangle(RectangleF rectangle);

	void CurveTo(PointF control1, PointF control2, PointF end);

	void ClosePath();

	void SetFillColor(ColorRef color);

	void SetStrokeColor(ColorRef color);

	void SetTextColor(ColorRef color);

	void ShowText(string text, PointF position);

	void ShowTextLine(string text, PointF position);

	void DrawImage(byte[] data, ImageBytes image, RectangleF bounds);

	void Stroke();
}
