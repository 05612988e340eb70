/// <summary>
/// Wide mutable drawing-context contract. Accessors for brush, pen, stroke, fill, font, transform,
/// character, location, origin and clip sit beside Save and Restore, path building, painting and
/// text output. Path members include BeginPath, MoveTo and ClosePath, plus segment methods LineTo,
/// CurveTo, two DrawArc forms, DrawPolyline, DrawPolygon and DrawLines, each taking a relative
/// flag. The polyline and polygon forms take their points as one flat float array. The two
/// SetDashPattern overloads differ only by an enabled flag. Paired getters and setters hold style
/// state such as bold, italic, weight, underline, width, height, spacing and line width.
/// </summary>
internal interface IGraphicsContext
{
	RenderContext2 GetBrush();

	bool HasClip();

	ITextStyle GetPen();

	System.Drawing.RectangleF GetClipBounds();

	System.Drawing.RectangleF GetBounds();

	void SetBounds(System.Drawing.RectangleF bounds);

	float GetScale();

	ValueSeries GetFont();

	void SetFont(ValueSeries font);

	ElementBase GetStroke();

	ShiftApplier GetFill();

	void SetFill(ShiftApplier fill);

	pnm GetTransform();

	void SetTransform(pnm transform);

	char GetCharacter();

	void SetCharacter(char character);

	System.Drawing.PointF GetLocation();

	void SetLocation(System.Drawing.PointF location);

	System.Drawing.PointF GetOrigin();

	void SetOrigin(System.Drawing.PointF origin);

	void Save();

	void SetDashPattern(bool enabled, float[] pattern);

	void SetDashPattern(float[] pattern);

	void SetTag(string tag);

	void Translate(float x, float y);

	FontMetrics GetPath(bool create);

	void SetPath(FontMetrics path, bool replace);

	void Restore();

	void BeginPath();

	void ClosePath();

	void Stroke();

	void Fill();

	void Paint();

	void DrawChar(char character);

	void Commit();

	void SetClip(bool enabled, ClipMode2 mode);

	void LineTo(float x, float y, bool relative, bool stroke);

	void CurveTo(float x, float y, float radius, bool relative);

	void MoveTo(float x, float y);

	void DrawArc(float x, float y, float width, float height, bool relative);

	void DrawArc(float x, float y, float width, float height, float angle, bool relative);

	void DrawPolyline(float[] points, bool relative);

	void DrawPolygon(float[] points, bool relative);

	void DrawLines(float length, int count, bool relative);

	void SetPixel(int index, float x, float y);

	void DrawImage(int x, int y, int width, byte[] data);

	void Scale(float x, float y);

	void Offset(int x, int y);

	PathCursor GetColor();

	ColorProfile GetBrushStyle();

	void SetBrushStyle(ColorProfile style);

	void AddState(TransformData state);

	void RemoveState(TransformData state);

	int GetIndex();

	void SetIndex(int index);

	void SetValues(float[] values);

	bool IsEnabled();

	void SetEnabled(bool value);

	bool IsVisible();

	void SetVisible(bool value);

	bool IsLocked();

	void SetLocked(bool value);

	bool IsSelected();

	void SetSelected(bool value);

	bool IsBold();

	void SetBold(bool value);

	bool IsItalic();

	void SetItalic(bool value);

	int GetWeight();

	void SetWeight(int value);

	bool IsUnderlined();

	void SetUnderlined(bool value);

	float GetWidth();

	void SetWidth(float value);

	float GetHeight();

	void SetHeight(float value);

	float GetSpacing();

	void SetSpacing(float value);

	float GetLineWidth();

	void SetLineWidth(float value);
}
