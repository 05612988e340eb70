/// <summary>
/// Edits a content tree: ReplaceChild takes the new child before the old one, InsertChild takes a
/// reference node, a document and a before flag, and AdoptNode takes a node and a document.
/// </summary>
internal interface ITreeEditor
{
    void ReplaceChild(ContentItem newChild, ContentItem oldChild);
    void RemoveChild(ContentItem child);
    void InsertChild(ContentItem child, ContentItem reference, DocumentNode2 document, bool before);
    void AdoptNode(ContentItem node, DocumentNode2 document);
    void DetachChild(ContentItem child);
}
