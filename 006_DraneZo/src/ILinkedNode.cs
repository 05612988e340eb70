/// <summary>
/// Doubly linked node with settable next and previous neighbours that also accepts a visitor.
/// </summary>
internal interface ILinkedNode
{
	ILinkedNode GetNext();
	void SetNext(ILinkedNode next);
	ILinkedNode GetPrevious();
	void SetPrevious(ILinkedNode previous);
	void Accept(IVisitor8 visitor);
}
