/*
 * Mutable graphics state contract covering opacity, line width, miter limit, stroke and fill
 * settings, font and text spacing, dash and shadow resources, clipping, rotation, skew, scale,
 * border and a float-array matrix, mostly as getter and setter pairs.
 */
#pragma warning disable 1591
internal interface IGraphicsStyle
{
	float GetOpacity();
	void SetOpacity(float opacity);
	float GetLineWidth();
	void SetLineWidth(float width);
	float GetMiterLimit();
	void SetMiterLimit(float limit);
	System.Drawing.Color GetStrokeColor();
	void SetStrokeColor(System.Drawing.Color color);
	string GetFontName();
	void SetFontName(string name);
	FillPattern GetFillPattern();
	void SetFillPattern(FillPattern pattern);
	BrushInfo GetBrush();
	void SetBrush(BrushInfo brush);
	float GetFontSize();
	void SetFontSize(float size);
	bool IsBold();
	void SetBold(bool bold);
	TextStyleInfo GetTextStyle();
	void SetTextStyle(TextStyleInfo style);
	float GetCharSpacing();
	void SetCharSpacing(float spacing);
	string GetTextValue();
	void SetTextValue(string text);
	float GetWordSpacing();
	void SetWordSpacing(float spacing);
	ITypedResource GetDashPattern();
	void SetDashPattern(ITypedResource pattern);
	IFontFileInfo GetAlignment();
	void SetAlignment(IFontFileInfo alignment);
	float GetLeading();
	void SetLeading(float leading);
	FontMetrics3 GetStrokeStyle();
	void SetStrokeStyle(FontMetrics3 style);
	FillStyleInfo GetFillStyle();
	void SetFillStyle(FillStyleInfo style);
	float GetRotation();
	void SetRotation(float rotation);
	/// <summary>
	/// The matrix is exchanged as a plain float array, so the signature fixes neither its length
	/// nor its element order.
	/// </summary>
	float[] GetMatrix();
	void SetMatrix(float[] matrix);
	ClipInfo GetClip();
	void SetClip(ClipInfo clip);
	float GetSkew();
	void SetSkew(float skew);
	float GetScale();
	void SetScale(float scale);
	ITypedResource GetShadow();
	void SetShadow(ITypedResource shadow);
	/// <summary>
	/// GetGradient has no matching setter, so the gradient is read-only through this contract.
	/// </summary>
	GradientInfo GetGradient();
	IMatrix2 GetBorder();
	void SetBorder(IMatrix2 border);
	/// <summary>
	/// ApplyBorder takes the same IMatrix2 type as SetBorder.
	/// </summary>
	void ApplyBorder(IMatrix2 border);
}
