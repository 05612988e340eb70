/// <summary>
/// Base item with a protected owner that only subclasses set, plus a flag that can be set, read or
/// copied from another item.
/// </summary>
internal class OwnedItem {
    protected CellValueKind owner;
    private bool flagged;
    internal OwnedItem() {
    }
    public CellValueKind GetOwner() {
        return owner;
    }
    public bool IsFlagged() {
        return flagged;
    }
    public void SetFlagged(bool value) {
        flagged = value;
    }
    internal void CopyFlagFrom(OwnedItem other) {
        flagged = other.flagged;
    }
}
