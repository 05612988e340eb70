/// <summary>
/// Value store with type-based and id lookups, a current index, and snapshots.
/// </summary>
internal interface IValueStore2 : IAccessor, IValueAccessor
{
	object GetValue<T>();

	object GetMapping<TKey, TValue>();

	int LookupId(string name);

	void SetCurrent(int index);

	bool Contains(string name);

	object Snapshot();
}
