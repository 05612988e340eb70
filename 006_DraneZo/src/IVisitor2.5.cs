/// <summary>
/// Visitor with a Visit overload for each of five item types.
/// </summary>
internal interface IVisitor2
{
	void Visit(vqt item);

	void Visit(qaw item);

	void Visit(pym item);

	void Visit(xzg item);

	void Visit(gcw item);
}
