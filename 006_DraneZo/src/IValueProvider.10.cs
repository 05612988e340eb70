/// <summary>
/// Adds a generic GetValue method that still returns object.
/// </summary>
internal interface IValueProvider : IEquatable2, IIndexedValues
{
    object GetValue<T>();
}
