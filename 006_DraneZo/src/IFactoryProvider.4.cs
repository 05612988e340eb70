/// <summary>
/// Factory base and option reader that resolves an instance for a type argument and returns it
/// untyped as object.
/// </summary>
internal interface IFactoryProvider : IFactoryBase, IOptionReader
{
    object Resolve<T>();
}
