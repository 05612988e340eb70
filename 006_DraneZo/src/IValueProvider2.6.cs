/// <summary>
/// Property accessor and aeo that adds a generic GetAs, a check for a current value, and access to
/// that current value.
/// </summary>
internal interface IValueProvider2 : IPropertyAccessor, aeo
{
    object GetAs<T>();
    bool HasCurrent();
    object GetCurrent();
}
