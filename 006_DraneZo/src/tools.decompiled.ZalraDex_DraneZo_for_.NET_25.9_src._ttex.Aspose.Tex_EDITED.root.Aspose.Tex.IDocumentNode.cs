/// <summary>
/// Document node that is also a graphics state and container, exposing its parent, path, children,
/// attributes and links, a settable style and layout, and an annotation.
/// </summary>
internal interface IDocumentNode : IGraphicsState, IContainer, IElement, uis
{
	ezg GetParent();

	kfb GetPath();

	IElementList GetChildren();

	IElementList GetAttributes();

	IElementList GetLinks();

	kmv GetStyle();

	void SetStyle(kmv style);

	skw GetLayout();

	void SetLayout(skw layout);

	sbg GetAnnotation();
}
