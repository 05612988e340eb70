/// <summary>
/// Reduce consumes an iwe, and Apply maps a Node and a CssStyleDeclaration to a
/// CssStyleDeclaration.
/// </summary>
internal interface Reducer
{
	void Reduce(iwe p0);

	CssStyleDeclaration Apply(Node p0, CssStyleDeclaration p1);
}
