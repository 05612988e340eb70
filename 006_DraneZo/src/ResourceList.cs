/// <summary>
/// Holds a list of item collections with a modified flag and a version, hands itself to a visitor
/// in Accept, and on Dispose clears every collection and drops the list, after which GetItems
/// returns null.
/// </summary>
internal sealed class ResourceList : IVisitorSink, System.IDisposable {
    private bool modified;
    private short version;
    private System.Collections.Generic.List<ItemCollection13> items = new System.Collections.Generic.List<ItemCollection13>();
    public ResourceList() {
    }
    public System.Collections.Generic.List<ItemCollection13> GetItems() {
        return items;
    }
    public bool IsModified() {
        return modified;
    }
    public void SetModified(bool value) {
        modified = value;
    }
    public short GetVersion() {
        return version;
    }
    public void SetVersion(short value) {
        version = value;
    }
    public void Accept(IElementVisitor3 visitor) {
        visitor.Visit(this);
    }
    public void Dispose() {
        // Makes a second Dispose call return without doing anything.
        if (items == null) {
            return;
        }
        foreach (ItemCollection13 item in items) {
            item.ClearItems();
        }
        items.Clear();
        items = null;
    }
}
