/// <summary>
/// Adds and removes gkd listeners through a pair of calls.
/// </summary>
internal interface IListenerRegistry {
    void AddListener(gkd listener);
    void RemoveListener(gkd listener);
}
