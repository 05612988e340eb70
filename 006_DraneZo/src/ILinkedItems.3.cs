internal interface ILinkedItems : INameProvider4, INodeComparer, System.Collections.Generic.IEnumerable<IRecordInfo>, System.Collections.IEnumerable
{
	IRecordInfo GetFirst();

	IRecordInfo GetLast();

	System.Collections.Generic.LinkedListNode<IRecordInfo> GetFirstNode();

	IRecordInfo GetCurrent();

	System.Collections.Generic.LinkedListNode<IRecordInfo> GetLastNode();

	IRecordInfo RemoveFirst();

	void Clear();

	IRecordInfo RemoveLast();

	ILinkedItems Clone();

	void Reset();

	/// <summary>
	/// Returns the new LinkedListNode, which gives access to its neighbours in the list.
	/// </summary>
	System.Collections.Generic.LinkedListNode<IRecordInfo> Add(IRecordInfo item);
}
