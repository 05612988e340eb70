/// <summary>
/// Writes content blocks, and writes an element's range with a style, returning a StyleDeclaration.
/// </summary>
internal interface IContentWriter2
{
	void WriteContent(ContentBlock block);

	StyleDeclaration WriteRange(ElementNode element, StyleDeclaration style);
}
