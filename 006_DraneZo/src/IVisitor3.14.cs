/// <summary>
/// Visitor with one Visit overload for each of seven box types.
/// </summary>
internal interface IVisitor3 {
	void Visit(jia box); 
	void Visit(pnx box);
	void Visit(uei box);
	void Visit(ljx box);
	void Visit(ije box);
	void Visit(vkh box);
	void Visit(xoq box);
}
