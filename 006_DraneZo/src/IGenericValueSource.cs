/// <summary>
/// Property accessor that also returns a value, boxed as object, selected by a type argument.
/// </summary>
internal interface IGenericValueSource : IPropertyAccessor, aeo
{
	object GetValue<T>();
}
