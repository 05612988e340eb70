/// <summary>
/// Compares two IRecordInfo values, given directly or as linked-list nodes, and returns
/// ILinkedItems rather than an integer ordering.
/// </summary>
internal interface INodeComparer
{
	ILinkedItems Compare(IRecordInfo first, IRecordInfo second);
	ILinkedItems Compare(System.Collections.Generic.LinkedListNode<IRecordInfo> first, System.Collections.Generic.LinkedListNode<IRecordInfo> second);
}
