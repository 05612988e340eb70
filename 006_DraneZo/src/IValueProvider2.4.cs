/// <summary>
/// Value provider with a generic value read and a presence check.
/// </summary>
internal interface IValueProvider2 : ICollectionBase, IPropertyAccessor
{
    object GetValue<T>();

    bool HasValue();
}
