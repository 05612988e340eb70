/// <summary>
/// Contract that renders sgc shapes plainly or with a given style, fill or pen, creates path
/// attribute sets and reports a segment count.
/// </summary>
internal interface IShapeRenderer
{
	void Render(sgc shape);

	void RenderWithStyle(sgc shape, IDocumentNode3 style);

	void RenderWithFill(sgc shape, IMutableNode fill);

	void RenderWithPen(sgc shape, IAttributeSet pen);

	IAttributeSet CreatePath(IPageElement element, IDocumentNode3 style);

	int GetSegmentCount();
}
