/// <summary>
/// Brush get/set, a clip flag, and font and pen lookups yielding WorkItem values; SetFont returns a
/// jak.
/// </summary>
internal interface IRenderContext
{IGlyphIdReader GetBrush();
	void SetBrush(IGlyphIdReader p0);
	bool IsClipped();
	WorkItem GetFont(IStreamSource p0);
	jak SetFont(IStreamSource p0, DomNode p1);
	WorkItem GetPen();
}
