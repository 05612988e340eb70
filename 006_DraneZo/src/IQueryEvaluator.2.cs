/// <summary>
/// Evaluates a vby query, and returns a StyleDeclaration for an Element2 and an input declaration.
/// </summary>
internal interface IQueryEvaluator
{
	void Evaluate(vby query);

	StyleDeclaration ApplyStyle(Element2 element, StyleDeclaration declaration);
}
