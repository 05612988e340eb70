/// <summary>
/// Returns a value chosen by type argument as an object, and reports readiness.
/// </summary>
internal interface IValueProvider2 : IRoot, IPropertyAccessor
{
    object GetValue<T>();

    bool IsReady();
}
