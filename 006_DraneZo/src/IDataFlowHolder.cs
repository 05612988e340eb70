/// <summary>
/// Graphics document node exposing a primary and a fallback IMeasurable2, with a setter for primary
/// only, plus get and set pairs for style, font, brush, pen, cursor and border.
/// </summary>
internal interface IDataFlowHolder : IGraphicsNode, IDocumentNode, INodeBase
{
	IMeasurable2 GetPrimary();

	IMeasurable2 GetFallback();

	void SetPrimary(IMeasurable2 value);

	IPdfArray GetStyle();

	void SetStyle(IPdfArray value);

	IMeasurable2 GetFont();

	void SetFont(IMeasurable2 value);

	IMeasurable2 GetBrush();

	void SetBrush(IMeasurable2 value);

	IMeasurable2 GetPen();

	void SetPen(IMeasurable2 value);

	IMeasurable2 GetCursor();

	void SetCursor(IMeasurable2 value);

	IMeasurable2 GetBorder();

	void SetBorder(IMeasurable2 value);
}
