/// <summary>
/// Combines a factory base with a value reader and provides an untyped object for a type argument.
/// </summary>
internal interface IGenericProvider : IFactoryBase, IValueReader2
{
    object Provide<T>();
}
