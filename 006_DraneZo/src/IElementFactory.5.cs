/// <summary>
/// Three ways to build an hfb from a zww: alone, with a WorkContext, or also with an owner and
/// name.
/// </summary>
internal interface IElementFactory
{
	hfb CreateElement(zww source);

	hfb CreateElementWith(zww source, WorkContext context);

	hfb CreateNamedElement(lzl owner, string name, zww source, WorkContext context);
}
