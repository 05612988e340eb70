/*
 * Builder for assembling a drawn document: it holds a wec part and a dgm style, exposes font,
 * locale and page-setting helpers, and yields an IDrawingSurface from GetResult. Structure is
 * expressed through Begin/End pairs for blocks, pages, rows, groups, text and tables, while Append
 * and AddImage add content.
 */
using System.Drawing;
using System.Globalization;

internal interface IDocumentBuilder
{
	void SetPart(wec part);

	wec GetPart();

	/// <summary>
	/// SetStyle and ApplyStyle both take a dgm; their names are the only thing that tells them
	/// apart.
	/// </summary>
	void SetStyle(dgm style);

	dgm GetStyle();

	void ApplyStyle(dgm style);

	IEventSink3 GetFontSet();

	ILocaleResolver GetLocaleResolver();

	IDrawingVisitor GetPageSettings();

	bool IsBuilt();

	string GetTitle();

	void BeginBlock();

	void EndBlock();

	/// <summary>
	/// Culture can be set here as a CultureInfo, and separately as a string through SetLocale.
	/// </summary>
	void SetCulture(CultureInfo culture);

	void BeginPage();

	void EndPage();

	void BeginRow();

	void EndRow();

	void SetLocale(string locale);

	void Flush();

	void AddImage(int index, string name, string source, SizeF size);

	void BeginGroup();

	void EndGroup();

	void BeginText();

	IDrawingSurface GetResult();

	void EndText();

	void BeginTable();

	void EndTable();

	void Append(object content);
}
