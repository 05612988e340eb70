/// <summary>
/// Collection value provider that returns a value for a type argument, reports whether a value
/// exists, and gives a count.
/// </summary>
internal interface IValueHolder3 : IBaseCollection, IValueProvider2
{
    object GetValue<T>();
    bool HasValue();
    int GetCount();
}
