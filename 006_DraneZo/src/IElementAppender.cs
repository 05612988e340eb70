/// <summary>
/// Appends document elements, alone or together with a DocumentHandle.
/// </summary>
internal interface IElementAppender
{
void Append(IDocumentElement element);
void Append(IDocumentElement element, DocumentHandle handle);
}
