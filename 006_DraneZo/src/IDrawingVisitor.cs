/// <summary>
/// Visitor with one method for each of four element kinds: path, image, text and shading.
/// </summary>
internal interface IDrawingVisitor
{
	void VisitPath(PathElement element);

	void VisitImage(ImageElement element);

	void VisitText(TextElement element);

	void VisitShading(ShadingElement element);
}
