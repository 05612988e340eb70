/// <summary>
/// Resolves CSS selectors within a scope, finds an element's linked sheet, and binds a name to a
/// style sheet.
/// </summary>
internal interface IQueryResolver
{
	lor QuerySelectorAll(string selectors, lvq scope);

	IElement QuerySelector(string selectors, lvq scope);

	ILinkedSheet GetSheet(IElement element);

	void BindName(ICssStyleSheet sheet, string name);
}
