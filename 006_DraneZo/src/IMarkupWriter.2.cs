/// <summary>
/// Streaming markup writer: elements open with a prefix, local name and namespace and close through
/// EndElement, text goes in as strings or char ranges, and Flush and Close end output.
/// </summary>
interface IMarkupWriter {
  void StartElement(string prefix, string localName, string namespaceUri);
  void EndElement();
  void WriteText(string text);
  void Flush();
  void Close();
  void WriteChars(char[] buffer, int index, int count);
}
