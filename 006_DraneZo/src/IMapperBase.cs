/// <summary>
/// Accessor that can create a generic key-value map or a default object, each returned as object.
/// </summary>
internal interface IMapperBase : IAccessor, IValueAccessor
{
    object CreateMap<TKey, TValue>();
    object CreateDefault();
}
