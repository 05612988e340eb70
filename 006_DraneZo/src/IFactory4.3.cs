/// <summary>
/// Factory base and option reader that creates an instance for a type argument and returns it
/// untyped as object.
/// </summary>
internal interface IFactory4 : IFactoryBase, IOptionReader
{
    object Create<T>();
}
