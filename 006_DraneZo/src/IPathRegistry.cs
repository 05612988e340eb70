/// <summary>
/// Registers an element together with a style declaration.
/// </summary>
internal interface IPathRegistry
{
	void Register(ElementNode element, StyleDeclaration style);
}
