/// <summary>
/// Holds a string key and a settable string value in a document node.
/// </summary>
internal interface IStringNode : IDocumentNode
{
    string GetKey();
    string GetValue();
    void SetValue(string value);
    string ToString();
}
