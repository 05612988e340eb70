/// <summary>
/// Resolves a DraneZo page within a form context to a resolved page.
/// </summary>
internal interface IPageResolver
{
	ResolvedPage ResolvePage(IFormContext context, DraneZo.Page page);
}
