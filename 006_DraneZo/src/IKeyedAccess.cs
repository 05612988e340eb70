/// <summary>
/// Same two base interfaces as IHostObject, adding a generic Fetch, IsAvailable and an int
/// priority.
/// </summary>
internal interface IKeyedAccess : ICollectionOps, IParameterReader
{
    object Fetch<T>();

    bool IsAvailable();

    int GetPriority();
}
