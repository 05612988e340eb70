/// <summary>
/// Mutable drawing state held as getter and setter pairs: brush, pen, visibility, transform,
/// clipping, font and label.
/// </summary>
internal interface RenderState
{
	dsm Brush();

	void SetBrush(dsm p0);

	vle Pen();

	void SetPen(vle p0);

	bool IsVisible();

	void SetVisible(bool p0);

	IWriterFactory Transform();

	void SetTransform(IWriterFactory p0);

	bool IsClipped();

	void SetClipped(bool p0);

	tfa Font();

	void SetFont(tfa p0);

	string Label();

	void SetLabel(string p0);
}
