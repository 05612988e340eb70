/*
 * Mutable graphics state used during rendering. It exposes text state, clipping, bounds, opacity,
 * blend mode, shading, pattern, line style, origin, offset and matrix. It takes path segments,
 * gradient data such as colors, locations, stops and functions, and text style flags. Many members
 * come as getter and setter pairs, but text state, clip path, clip bounds, opacity, shading and
 * transform have only getters here.
 */
using System.Drawing;

interface IGraphicState
{
	IStateMachine GetTextState();

	bool IsClipped();

	ITextStyleSetter GetClipPath();

	RectangleF GetClipBounds();

	RectangleF GetBounds();

	void SetBounds(RectangleF p0);

	float GetOpacity();

	edf GetBlendMode();

	void SetBlendMode(edf p0);

	kvk GetShading();

	glz GetPattern();

	void SetPattern(glz p0);

	goe GetLineStyle();

	void SetLineStyle(goe p0);

	char GetLeader();

	void SetLeader(char p0);

	PointF GetOrigin();

	void SetOrigin(PointF p0);

	PointF GetOffset();

	void SetOffset(PointF p0);

	void Reset();

	void SetDashPattern(bool p0, float[] p1);

	void SetDashPattern(float[] p0);

	void SetFontName(string p0);

	void Translate(float p0, float p1);

	EncodingInfo GetMatrix(bool p0);

	void SetMatrix(EncodingInfo p0, bool p1);

	void Push();

	void Pop();

	void Rotate();

	void Skew();

	void Mirror();

	void Flip();

	void AppendChar(char p0);

	void Commit();

	void ApplyOverride(bool p0, lmf p1);

	void ArcTo(float p0, float p1, bool p2, bool p3);

	void CurveTo(float p0, float p1, float p2, bool p3);

	void LineTo(float p0, float p1);

	/// <summary>
	/// CubicTo is overloaded on four or five floats before the bool, so the overload chosen depends
	/// on the argument count.
	/// </summary>
	void CubicTo(float p0, float p1, float p2, float p3, bool p4);

	void CubicTo(float p0, float p1, float p2, float p3, float p4, bool p5);

	void SetColors(float[] p0, bool p1);

	void SetLocations(float[] p0, bool p1);

	void SetExtend(float p0, int p1, bool p2);

	void SetRange(int p0, float p1, float p2);

	void SetImage(int p0, int p1, int p2, byte[] p3);

	void SetSize(float p0, float p1);

	void SetGridSize(int p0, int p1);

	pzu GetTransform();

	FrameState GetFunction();

	void SetFunction(FrameState p0);

	void AddStop(jmo p0);

	void RemoveStop(jmo p0);

	int GetStopCount();

	/// <summary>
	/// The stop count has its own setter besides AddStop and RemoveStop, so an implementation has
	/// two ways to change it.
	/// </summary>
	void SetStopCount(int p0);

	void SetValues(float[] p0);

	bool IsSmooth();

	void SetSmooth(bool p0);

	bool IsOutline();

	void SetOutline(bool p0);

	bool IsUnderlined();

	void SetUnderlined(bool p0);

	bool IsStrikeout();

	void SetStrikeout(bool p0);

	bool IsBold();

	void SetBold(bool p0);

	bool IsItalic();

	void SetItalic(bool p0);

	int GetWeight();

	void SetWeight(int p0);

	bool IsVisible();

	void SetVisible(bool p0);

	float GetSpacing();

	void SetSpacing(float p0);

	float GetScale();

	void SetScale(float p0);

	float GetRadius();

	void SetRadius(float p0);

	float GetAngle();

	void SetAngle(float p0);
}
