/// <summary>
/// Factory contract for graphics objects. It builds images from a file or bytes, curves, polylines,
/// several kinds of text, and groups, containers and canvases of Token children. It also makes
/// colors, fonts, points, pens and brushes. fen, which CreateColor returns, is the color type
/// passed to the curve, polyline, text and brush methods.
/// </summary>
internal interface IGraphicsFactory
{
	jkd CreateImage(float x, float y, float width, float height, System.IO.FileInfo file);
	jkd CreateImage(float x, float y, float width, float height, byte[] data);
	/// <summary>
	/// Curve overloads differ by how points are given: four coordinate pairs here, three pairs in
	/// the next one, and an hyf point array further down.
	/// </summary>
	qvv CreateCurve(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, fen color);
	qvv CreateCurve(float x1, float y1, float x2, float y2, float x3, float y3, fen color);
	/// <summary>
	/// Coordinates come as one flat float array. The next overload takes hyf points, the type
	/// CreatePoint returns.
	/// </summary>
	uii CreatePolyline(fen color, float[] coordinates);
	uii CreatePolyline(fen color, hyf[] points);
	zve CreateLabel(string text, float x, float y);
	bpn CreateText(string text, fen color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize, cya alignment);
	vdo CreateTextRun(string text, fen color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
	vdo CreateTextRun(System.Collections.Generic.IList<Token> tokens, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
	jqt CreateTextBox(string text, fen color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
	xef CreateTextBlock(string text, fen color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize, cya alignment);
	/// <summary>
	/// The grouping methods take Token arrays as children. CreateToken and IsOfType create and test
	/// Tokens by System.Type.
	/// </summary>
	he CreateGroup(Token[] children);
	he CreateGroup(hyf origin, System.Drawing.SizeF size, Token[] children);
	ugz CreateContainer(Token[] children);
	vdt CreateCanvas(float width, float height, Token[] children);
	vdt CreateCanvas(float x, float y, float width, float height, Token[] children);
	wsi CreateFilledGroup(fen color, Token[] children);
	iug CreateClipGroup(Token[] children);
	Token CreateToken(System.Type type);
	bool IsOfType(Token token, System.Type type);
	bpn CreateSimpleText(string text, System.Drawing.FontStyle fontStyle, float fontSize, float x, float y);
	/// <summary>
	/// Color comes in two forms: integer alpha and RGB here, float RGB without alpha further down.
	/// FromRgb returns a System.Drawing.Color instead of an fen.
	/// </summary>
	fen CreateColor(int alpha, int red, int green, int blue);
	cjr CreateFont(string name, float size, System.Drawing.FontStyle style);
	hyf CreatePoint(float x, float y);
	fen CreateColor(float red, float green, float blue);
	qvv CreateCurve(hyf[] points, fen color);
	System.Drawing.Color FromRgb(int red, int green, int blue);
	/// <summary>
	/// A pen is built from a toc brush and a width. CreateBrush makes that brush from a FillType2
	/// and an fen color.
	/// </summary>
	ktw CreatePen(toc brush, float width);
	toc CreateBrush(FillType2 fillType, fen color);
}
