/// <summary>
/// Adds a ProgressCallback listener; this contract has no way to remove one.
/// </summary>
internal interface IListenerRegistry
{
    void AddListener(ProgressCallback callback);
}
