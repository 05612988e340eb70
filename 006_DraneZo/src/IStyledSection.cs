/// <summary>
/// Styled document node that exposes its body, brush, style, border and shading lists, and frame,
/// with a hyperlink and a run that can be set.
/// </summary>
internal interface IStyledSection : IDocumentNode2, IStyledNode, PdfObject, IObjectNode
{
	INodeCollection2 GetDocumentBody();
	INumericValue GetBrush();
	IBrushList GetStyle2();
	IBrushList GetBorder();
	IBrushList GetShading();
	IHyperlink GetHyperlink();
	void SetHyperlink(IHyperlink value);
	IElementContainer GetRun();
	void SetRun(IElementContainer value);
	IFrame GetFrame();
}
