/// <summary>
/// Text object combining font metrics and a content stream, exposing shape, font size, glyph, width
/// and position lists, a mode, a container and children.
/// </summary>
internal interface ITextState : FontMetrics2, IContentStream2, IDocumentObject, INodeBase {
	// Метаданные: Методы
	IShapeProvider GetShape();
	INumericValue GetFontSize();
	IItemList3 GetGlyphs();
	IItemList3 GetWidths();
	IItemList3 GetPositions();
	qc GetMode();
	void SetMode(qc p0);
	IContainerNode GetContainer();
	void SetContainer(IContainerNode p0);
	rqd GetChildren();
}
