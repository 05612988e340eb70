/// <summary>
/// Supplies a brush, page tree, annotations, outlines, page boxes and metadata.
/// </summary>
internal interface IPageContext
{
	BrushHandle GetBrush();

	PageTree GetPageTree();

	TextStyle GetAnnotations();

	OutlineCollection GetOutlines();

	ResourceProvider<PageBox> GetPageBoxes();

	TransformValue GetMetadata();
}
