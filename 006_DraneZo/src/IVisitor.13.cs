/// <summary>
/// Visitor with eleven Visit overloads, one per node type. The overload is chosen at compile time
/// by the static type of the argument.
/// </summary>
internal interface IVisitor
{
	void Visit(fgt node);

	void Visit(mpm node);

	void Visit(auc node);

	void Visit(vri node);

	void Visit(yus node);

	void Visit(PropertyEntry node);

	void Visit(aaap node);

	void Visit(ezf node);

	void Visit(bhp node);

	void Visit(gtr node);

	void Visit(wgf node);
}
