/// <summary>
/// Accepts a code entry together with a style declaration.
/// </summary>
internal interface IStyleApplier2
{
	void Accept(CodeEntry entry, StyleDeclaration declaration);
}
