/// <summary>
/// Contract over rao and IValueReader that resolves a value by type argument and reports readiness.
/// </summary>
internal interface IStateProvider : rao, IValueReader
{
	object ResolveValue<T>();

	bool IsReady();
}
