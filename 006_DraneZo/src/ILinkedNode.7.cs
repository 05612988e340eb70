/// <summary>
/// Doubly linked node with next and previous links that accepts a visitor.
/// </summary>
internal interface ILinkedNode
{
	ILinkedNode GetNext();

	void SetNext(ILinkedNode node);

	ILinkedNode GetPrevious();

	void SetPrevious(ILinkedNode node);

	void Accept(IVisitorOf visitor);
}
