/*
 * Pairs a contract for fill, stroke and shadow colours, patterns and gradients with text
 * measurement, layout and state operations for a font. Most measuring calls come in pairs: one
 * returns only a width, and the other also hands per-character coordinates back through an out
 * array.
 */
using DraneZo.Text;

internal interface FontMetrics2 : IContentStream2, IDocumentObject, INodeBase
{
	ITextBlock FillColor();

	ITextBlock StrokeColor();

	ITextBlock ShadowColor();

	IDocumentModel Matrix();

	IDocumentAccessor FillPattern();

	FontDescriptor FillGradient();

	IDocumentAccessor StrokePattern();

	FontDescriptor StrokeGradient();

	bool IsFilled();

	bool IsStroked();

	bool IsClipped();

	bool IsVisible();

	/// <summary>
	/// Setter overload paired with the IsVisible getter above.
	/// </summary>
	void IsVisible(bool value);

	bool IsBold();

	bool IsItalic();

	string FontName();

	string FontFamily();

	string FontStyle();

	double MeasureText(string text, double fontSize);

	double MeasureText(string text, double fontSize, out dhc[] coords);

	double MeasureText(IDocumentNode text, double fontSize);

	double MeasureText(IDocumentNode text, double fontSize, out dhc[] coords);

	/// <summary>
	/// Reports the width, the font size applied, the coordinates and whether any character stayed
	/// undecoded, all through out parameters.
	/// </summary>
	void Layout(IDocumentNode text, double fontSize, out double width, out double actualFontSize, out dhc[] coords, out bool hasUndecodedCharacter, bool processAllLines);

	double MeasureRange(IDocumentNode text, int lineIndex, int linesCount, double fontSize);

	/// <summary>
	/// Measures linesCount lines starting at lineIndex instead of the whole text.
	/// </summary>
	double MeasureRange(IDocumentNode text, int lineIndex, int linesCount, double fontSize, out dhc[] coords);

	double MeasureRange(IDocumentNode text, int lineIndex, int linesCount, double fontSize, out dhc[] coords, bool hasUndecodedCharacter);

	double MeasureChar(char symbol, double fontSize);

	double LineHeight();

	string Format(IDocumentNode text, bool create);

	string Format(IDocumentNode text);

	double Scale(double fontSize);

	double Rotate(double fontSize);

	double Skew(double fontSize);

	double Translate(double fontSize);

	/// <summary>
	/// Returns whether a segment was obtained and passes the decoded text out.
	/// </summary>
	bool TryGetSegment(nbr text, out IDocumentNode decodedText, ISegmentOptions matrix);

	bool TryGetSegment(string text, out IDocumentNode decodedText, ISegmentOptions matrix);

	IEncodingCodec Transform();

	void Save();

	void Restore();

	void Reset();

	bool IsDirty2();

	bool IsSmooth();

	bool IsClosed();

	bool IsEmpty();

	PageRenderInfo Clip();

	void Clip(PageRenderInfo value);

	FontSubstitution Substitution();
}
