/// <summary>
/// Attaches to a patch target and merges an element's style into a declaration.
/// </summary>
internal interface IMergeable2
{
	void Attach(IPatchTarget target);

	CssStyleDeclaration Merge(Element2 element, CssStyleDeclaration style);
}
