/// <summary>
/// Visitor target that accepts either a paint visitor or a draw visitor.
/// </summary>
internal interface IRenderTarget3
{
	void Accept(IPaintVisitor value);
	void Accept(IDrawVisitor value);
}
