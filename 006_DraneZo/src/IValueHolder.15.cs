/// <summary>
/// Property accessor whose generic getter returns an object, with a separate check for whether a
/// value is present.
/// </summary>
internal interface IValueHolder : IPropertyAccessor, zhn
{
	object GetValue<T>();

	bool HasValue();
}
