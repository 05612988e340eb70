/// <summary>
/// Fluent drawing builder extending IDocumentBuilder2, in which every method returns the builder so
/// calls can chain. It covers path construction by move, line, a curve through three coordinate
/// pairs and close; painting by stroke or fill; text placed at x and y with a font given as inp, a
/// name, a family or a matrix, with or without size; and setters for line width, miter limit,
/// leading, scaling, font, rendering mode and word spacing.
/// </summary>
internal interface IPathBuilder3 : IDocumentBuilder2
{
	IPathBuilder3 Close();

	IPathBuilder3 Stroke();

	IPathBuilder3 MoveTo(double x, double y);

	IPathBuilder3 LineTo(double x, double y);

	IPathBuilder3 Fill();

	IPathBuilder3 CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

	IPathBuilder3 AddText(string text, double x, double y, inp font);

	IPathBuilder3 AddTextAt(string text, double x, double y);

	IPathBuilder3 AddTextSized(string text, double x, double y, inp font, double size);

	IPathBuilder3 AddTextWithFont(string text, double x, double y, string fontName, double size);

	IPathBuilder3 AddTextWithFamily(string text, double x, double y, string family, double size);

	IPathBuilder3 AddTextWithMatrix(string text, double x, double y, IDocumentNode2 matrix, double size);

	IPathBuilder3 SetLineWidth(double width);

	IPathBuilder3 SetMiterLimit(double limit);

	IPathBuilder3 SetLeading(double leading);

	IPathBuilder3 SetHorizontalScaling(double scaling);

	IPathBuilder3 SetFont(string name, double size);

	IPathBuilder3 SetTextRenderingMode(DraneZo.Text.TextRenderingMode mode);

	IPathBuilder3 SetWordSpacing(double spacing);
}
