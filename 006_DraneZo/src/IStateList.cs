/// <summary>
/// Ordered list of record sets with enabled and locked flags, plus cloning and copying from another
/// list.
/// </summary>
internal interface IStateList
{
	int GetCount();

	bool IsEnabled();

	void SetEnabled(bool enabled);

	bool IsLocked();

	void SetLocked(bool locked);

	void Add(IRecordSet recordSet);

	IRecordSet GetLast();

	IRecordSet GetAt(int index);

	void Clear();

	IStateList Clone();

	void CopyFrom(IStateList source);
}
