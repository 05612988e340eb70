/// <summary>
/// IDocumentNode value readable and writable both as a double and as text.
/// </summary>
internal interface IRealValue : IDocumentNode
{
    double ReadDouble();
    void WriteDouble(double value);
    string ReadText();
    void WriteText(string value);
}
