/// <summary>
/// Compares two IRecordReader values, either directly or as LinkedListNode entries, yielding an
/// IItemList4.
/// </summary>
internal interface ILinkedNodeComparer {
	// Метаданные: Методы
	IItemList4 Compare(IRecordReader p0, IRecordReader p1);
	IItemList4 Compare(System.Collections.Generic.LinkedListNode<IRecordReader> p0, System.Collections.Generic.LinkedListNode<IRecordReader> p1);
}
