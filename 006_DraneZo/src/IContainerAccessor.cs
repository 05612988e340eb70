/// <summary>
/// Accessor extension adding a generic GetService whose result is typed only as object, so callers
/// must cast it.
/// </summary>
internal interface IContainerAccessor : IPropertyAccessor, IAccessor
{
	object GetService<T>();
}
