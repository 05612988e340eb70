/// <summary>
/// Type-parameterized value getter returning object, plus a presence check.
/// </summary>
internal interface IGenericAccessor2 : IAccessor, IValueAccessor
{
	object GetValue<T>();

	bool HasValue();
}
