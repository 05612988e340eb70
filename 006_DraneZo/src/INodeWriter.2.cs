/// <summary>
/// Writes elements, with the start and end parts also available separately, and a final close call.
/// </summary>
internal interface INodeWriter
{
	void WriteElement(IDocumentElement element, bool closeElement);

	void WriteStartElement(IDocumentElement element);

	void WriteEndElement(IDocumentElement element);

	void Close();
}
