/// <summary>
/// Contract over rao and IValueReader that resolves state by type argument and reports whether it
/// is loaded.
/// </summary>
internal interface IStateResolver : rao, IValueReader
{
	object ResolveState<T>();

	bool IsLoaded();
}
