/// <summary>
/// Registers and unregisters listeners of one type.
/// </summary>
internal interface IListenerSet {
    void AddListener(tsh listener);
    void RemoveListener(tsh listener);
}
