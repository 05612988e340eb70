/// <summary>
/// Writes markup output: document start and end, elements, attributes, comments, entities, doctype,
/// text and raw characters, and then Flush.
/// </summary>
internal interface IWriter
{
    void WriteStartDocument(IVersionInfo version);
    void WriteEndDocument();
    void Flush();
    void WriteStartElement(string prefix, string name);
    void WriteAttribute(string name, string value);
    void WriteComment(string text);
    void WriteEntity(string name, string publicId, string systemId, ILabelProvider labels);
    void WriteDocType(string name, string publicId, string systemId);
    /// <summary>
    /// Writes count characters of buffer, starting at index.
    /// </summary>
    void WriteChars(char[] buffer, int index, int count);
    void WriteRaw(char[] buffer, int index, int count);
    void WriteString(string text);
}
