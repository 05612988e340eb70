/// <summary>
/// Extends IBaseCollection with adding entries of three strings and a kind, plus indexed lookup.
/// </summary>
internal interface IDocumentCollection : IBaseCollection {
    int GetFlags();
    void AddEntry(string first, string second, string third, ValueKind kind);
    ItemLookup GetItem(int index);
    ValueSequence<object> GetValues(bool flag);
}
