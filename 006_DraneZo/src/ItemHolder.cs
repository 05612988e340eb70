/// <summary>
/// Holds a list of ParserState2 items, and GetItems returns that same list, so changes callers make
/// to it persist.
/// </summary>
internal sealed class ItemHolder {
    private System.Collections.Generic.List<ParserState2> items = new System.Collections.Generic.List<ParserState2>();
    public ItemHolder() {
    }
    public System.Collections.Generic.List<ParserState2> GetItems() {
        return items;
    }
}
