/// <summary>
/// Fluent builder of drawing content: every call returns the builder, so path, text and
/// graphics-state steps can be chained in the order they are issued.
/// </summary>
internal interface IContentBuilder : IDocumentBuilder
{
	/// <summary>
	/// Save and Restore form a pair, but nothing in these signatures enforces how they nest; that
	/// is left to the caller.
	/// </summary>
	IContentBuilder Save();

	IContentBuilder Restore();

	IContentBuilder MoveTo(double x, double y);

	IContentBuilder LineTo(double x, double y);

	IContentBuilder ClosePath();

	/// <summary>
	/// All coordinates are doubles, and CurveTo takes three x,y pairs in a single call.
	/// </summary>
	IContentBuilder CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

	/// <summary>
	/// ShowText has five overloads that differ only in how the font is given: a descriptor, a
	/// descriptor with a size, a font name with a size, an evaluator with a size, or nothing at
	/// all.
	/// </summary>
	IContentBuilder ShowText(string text, double x, double y, FontDescriptor font);

	IContentBuilder ShowText(string text, double x, double y);

	IContentBuilder ShowText(string text, double x, double y, FontDescriptor font, double size);

	IContentBuilder ShowTextAligned(string text, double x, double y, string fontName, double size);

	IContentBuilder ShowText(string text, double x, double y, string fontName, double size);

	IContentBuilder ShowText(string text, double x, double y, IFormulaEvaluator evaluator, double size);

	IContentBuilder SetLineWidth(double width);

	IContentBuilder SetMiterLimit(double limit);

	/// <summary>
	/// Line cap and line join arrive as doubles rather than enums, so the signature accepts any
	/// number.
	/// </summary>
	IContentBuilder SetLineCap(double cap);

	IContentBuilder SetLineJoin(double join);

	IContentBuilder SetFont(string fontName, double size);

	IContentBuilder SetTextRenderingMode(DraneZo.Text.TextRenderingMode mode);

	IContentBuilder SetCharacterSpacing(double spacing);
}
