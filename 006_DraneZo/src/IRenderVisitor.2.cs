/// <summary>
/// Visitor with seven Visit overloads, one for each node type.
/// </summary>
internal interface IRenderVisitor
{
	void Visit(dry p0);

	void Visit(ValueList p0);

	void Visit(anr p0);

	void Visit(enh p0);

	void Visit(yre p0);

	void Visit(vxf p0);

	void Visit(atf p0);
}
