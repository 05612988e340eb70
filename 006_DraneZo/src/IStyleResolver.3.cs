/// <summary>
/// Applies a vas source, and resolves a StyleDeclaration for an element starting from a given
/// declaration.
/// </summary>
internal interface IStyleResolver
{
	void Apply(vas source);

	StyleDeclaration ResolveStyle(CodeEntry element, StyleDeclaration declaration);
}
