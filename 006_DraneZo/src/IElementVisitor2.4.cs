/// <summary>
/// Visitor with one Visit overload for each of seven node types.
/// </summary>
internal interface IElementVisitor2
{
	void Visit(guk node);

	void Visit(ayv node);

	void Visit(lew node);

	void Visit(mnj node);

	void Visit(zty node);

	void Visit(wex node);

	void Visit(myt node);
}
