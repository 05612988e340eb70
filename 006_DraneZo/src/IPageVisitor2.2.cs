/// <summary>
/// Visitor with one Visit overload for each of gqp, ixp, tpg and fhr.
/// </summary>
internal interface IPageVisitor2
{
	void Visit(gqp obj);

	void Visit(ixp obj);

	void Visit(tpg obj);

	void Visit(fhr obj);
}
