/// <summary>
/// Doubly linked node with next and previous accessors that accepts an IEventRouter.
/// </summary>
internal interface INodeLinked
{
	INodeLinked GetNext();

	void SetNext(INodeLinked next);

	INodeLinked GetPrevious();

	void SetPrevious(INodeLinked previous);

	void Accept(IEventRouter router);
}
