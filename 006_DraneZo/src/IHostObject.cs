/// <summary>
/// Adds a generic Resolve, an availability check and a string identifier to ICollectionOps and
/// IParameterReader.
/// </summary>
internal interface IHostObject : ICollectionOps, IParameterReader
{
    object Resolve<T>();

    bool IsAvailable();

    string GetIdentifier();
}
