/// <summary>
/// Accessor that resolves generically to an object, reports whether it is resolved, and returns its
/// raw value.
/// </summary>
internal interface IDynamicValue : IAccessor, IPropertyAccessor
{
object Resolve<TValue>();
bool IsResolved();
object GetRaw();
}
