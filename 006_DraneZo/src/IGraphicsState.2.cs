/// <summary>
/// Graphics state that exposes its fill, stroke, font, path visitor and clip flag, and applies a
/// GraphicsOperator together with a font and an array of paints.
/// </summary>
internal interface IGraphicsState

{
	bool IsClipped();

	PaintInfo GetFill();

	void SetFill(PaintInfo fill);

	FontState GetFont();

	IPageVisitor GetPath();

	PaintInfo GetStroke();

	PaintInfo SetStroke(PaintInfo stroke);

	void Apply(GraphicsOperator graphicsOperator, FontState font, PaintInfo[] paints);

}
