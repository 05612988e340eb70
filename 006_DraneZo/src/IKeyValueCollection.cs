/// <summary>
/// Property accessor giving a generic key-value entry and a count object.
/// </summary>
internal interface IKeyValueCollection : IPropertyAccessor, zhn {
    object GetEntry<TKey, TValue>();
    object GetCount();
}
