/// <summary>
/// Creates arrays and maps, allocates, checks and releases by an integer argument, and returns a
/// snapshot object.
/// </summary>
internal interface IValueStore : IScriptValueAccessor, IValueSource
{
	object CreateArray<T>();

	object CreateMap<TKey, TValue>();

	int Allocate(int n);

	bool CanRead(int n);

	bool CanWrite(int n);

	void Release(int n);

	object GetSnapshot();
}
