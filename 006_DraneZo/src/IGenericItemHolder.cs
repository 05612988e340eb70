/// <summary>
/// Collection value provider that returns a value for a type argument, reports whether a value
/// exists and returns the raw value.
/// </summary>
internal interface IGenericItemHolder : IBaseCollection, IValueProvider2
{
    object GetValue<T>();
    bool HasValue();
    object GetRawValue();
}
