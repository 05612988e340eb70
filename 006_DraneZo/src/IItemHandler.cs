/// <summary>
/// Callback for a bxx item that is added, changed or removed.
/// </summary>
internal interface IItemHandler {
    void HandleAdded(bxx item);
    void HandleChanged(bxx item);
    void HandleRemoved(bxx item);
}
