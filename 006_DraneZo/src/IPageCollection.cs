/// <summary>
/// Enumerable of ComparableValue with settable first, last, current and next vmz references, plus
/// an emptiness check.
/// </summary>
internal interface IPageCollection : IItemEnumerable, IIndexedSequence<ComparableValue>, System.Collections.Generic.IEnumerable<ComparableValue>, System.Collections.IEnumerable
{
	vmz GetFirst();

	void SetFirst(vmz page);

	vmz GetLast();

	void SetLast(vmz page);

	vmz GetCurrent();

	void SetCurrent(vmz page);

	vmz GetNext();

	void SetNext(vmz page);

	bool IsEmpty();
}
