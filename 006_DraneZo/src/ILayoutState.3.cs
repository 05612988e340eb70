/*
 * Mutable graphics and text state. It holds line width, miter limit, flatness, dash segments, cap,
 * join, fill rule, character and word spacing, text mode and rise, current and curve points, clip
 * bounds, a transform and metrics. It also has Save, Restore, BeginPath, EndPath and Clear calls.
 */
using System.Drawing;
internal interface ILayoutState
{
	void Initialize(ILayoutMetrics metrics);
	void Save();
	void Restore();
	void BeginPath();
	void EndPath();
	void Clear();
	float GetLineWidth();
	void SetLineWidth(float value);
	float GetMiterLimit();
	void SetMiterLimit(float value);
	float GetFlatness();
	void SetFlatness(float value);
	int GetDashCount();
	/// <summary>
	/// Writes two endpoints for the segment at an index. GetDashCount has no matching setter.
	/// </summary>
	void SetSegment(int index, float x1, float y1, float x2, float y2);
	PointF GetCurrentPoint();
	void SetCurrentPoint(PointF value);
	RectangleF GetClipBounds();
	void SetClipBounds(RectangleF value);
	float GetCharSpacing();
	void SetCharSpacing(float value);
	float GetWordSpacing();
	void SetWordSpacing(float value);
	int GetLineCap();
	void SetLineCap(int value);
	int GetLineJoin();
	void SetLineJoin(int value);
	int GetFillRule();
	void SetFillRule(int value);
	int GetTextMode();
	void SetTextMode(int value);
	float GetTextRise();
	void SetTextRise(float value);
	/// <summary>
	/// Render mode has only a setter here, unlike text mode, which has a getter and setter.
	/// </summary>
	void SetRenderMode(int value);
	PointF GetStartPoint();
	void SetStartPoint(PointF value);
	PointF GetControlPoint();
	void SetControlPoint(PointF value);
	PointF GetEndPoint();
	void SetEndPoint(PointF value);
	ILayoutMetrics GetMetrics();
	void SetMetrics(ILayoutMetrics metrics);
	/// <summary>
	/// Takes a ppf state and a force flag, and returns a bool result.
	/// </summary>
	bool Apply(ppf state, bool force);
	huf GetTransform();
	void SetTransform(huf transform);
}
