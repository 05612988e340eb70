/// <summary>
/// A document node holding a string key, which has no setter here, and a string value that can be
/// set.
/// </summary>
internal interface IKeyedValue : IDocumentNode2 {
    string GetKey();
    string GetValue();
    void SetValue(string value);
    string ToString();
}
