/// <summary>
/// Document model that combines formula, dictionary and scene behaviour and exposes header, footer,
/// body, margin and padding parts, a settable layout, style and settings; style is read through
/// GetStyle2 and written through SetStyle.
/// </summary>
internal interface IDocumentModel : IFormulaEngine, IDictionaryNode, IDictionaryItem, ISceneNode {
	IDocumentElement GetHeader();
	INumericValue GetFooter();
	IBatchCollection GetBody();
	IBatchCollection GetMargin();
	IBatchCollection GetPadding();
	PageLayout GetLayout();
	void SetLayout(PageLayout layout);
	IScopedNode GetStyle2();
	void SetStyle(IScopedNode style);
	DocumentSettings GetSettings();
}
