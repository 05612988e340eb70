/// <summary>
/// Enumerable collection of IEntryCollection items with a settable EntryNodeKind, an array of
/// DynamicValue values, and text appending.
/// </summary>
internal interface IItemSequence : IEntryCollection, IXmlNodeHolder, IItemCollection, System.Collections.Generic.IEnumerable<IEntryCollection>, System.Collections.IEnumerable {
    EntryNodeKind GetNodeKind();
    void SetNodeKind(EntryNodeKind kind);
    DynamicValue[] GetValues();
    void AddText(string text);
}
