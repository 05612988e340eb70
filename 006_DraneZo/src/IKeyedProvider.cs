/// <summary>
/// Property accessor that returns a value for a generic type argument.
/// </summary>
internal interface IKeyedProvider : IPropertyAccessor, zhn {
    object GetValue<T>();
}
