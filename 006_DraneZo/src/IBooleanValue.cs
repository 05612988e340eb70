/// <summary>
/// Document node that holds one bool, read and written through Value overloads.
/// </summary>
internal interface IBooleanValue : IDocumentNode {
    bool Value();
    void Value(bool value);
}
