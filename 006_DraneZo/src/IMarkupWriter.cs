/// <summary>
/// Markup output that writes a doctype from a name plus public and system identifiers, writes
/// comments, and writes a character range given as a buffer, start index and count; it also offers
/// Flush, Reset and EndDocument.
/// </summary>
internal interface IMarkupWriter
{
    void WriteDocType(string name, string publicId, string systemId);
    void EndDocument();
    void WriteComment(string text);
    void Flush();
    void Reset();
    void WriteChars(char[] buffer, int index, int count);
}
