/// <summary>
/// Markup writer contract: start and end elements, write text or a char range, then flush and
/// close.
/// </summary>
internal interface IStringWriter
{
	void StartElement(string prefix, string localName, string namespaceUri);
	void EndElement();
	void WriteText(string text);
	void Flush();
	void Close();
	void WriteChars(char[] buffer, int index, int count);
}
