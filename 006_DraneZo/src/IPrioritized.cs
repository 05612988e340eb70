/// <summary>
/// Accessor reporting priority and enabled state, with a generic getter whose result is typed only
/// as object.
/// </summary>
internal interface IPrioritized : IPropertyAccessor, IAccessor
{
	object GetRequired<T>();
	bool IsEnabled();
	int GetPriority();
}
