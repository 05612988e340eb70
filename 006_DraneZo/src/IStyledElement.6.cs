/// <summary>
/// Styled node that is also a PdfObject and an IObjectNode, carrying brush values for background,
/// foreground, border, outline, shadow, highlight and selection, plus a border style list. The
/// foreground brush has a getter only.
/// </summary>
internal interface IStyledElement : IStyledNode, PdfObject, IObjectNode
{
	INumericValue GetBackgroundBrush();
	INumericValue GetForegroundBrush();
	void SetBackgroundBrush(INumericValue value);
	IBrushList GetBorderStyle();
	void SetBorderStyle(IBrushList value);
	INumericValue GetBorderBrush();
	void SetBorderBrush(INumericValue value);
	INumericValue GetOutlineBrush();
	void SetOutlineBrush(INumericValue value);
	INumericValue GetShadowBrush();
	void SetShadowBrush(INumericValue value);
	INumericValue GetHighlightBrush();
	void SetHighlightBrush(INumericValue value);
	INumericValue GetSelectionBrush();
	void SetSelectionBrush(INumericValue value);
}
