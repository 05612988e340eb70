/// <summary>
/// Collection-like property accessor that creates an instance from a generic type argument and
/// returns it as an object.
/// </summary>
internal interface IFactory3 : ICollectionLike, IPropertyAccessor {
    object CreateInstance<T>();
}
