/// <summary>
/// Property accessor with a generic item, a read-only flag and a count.
/// </summary>
internal interface IValueCollection : IPropertyAccessor, zhn {
    object GetItem<T>();
    bool IsReadOnly();
    int GetCount();
}
