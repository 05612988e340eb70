/// <summary>
/// Chain of element contexts: each links to its parent and exposes the document, owner password,
/// encryption settings, nodes and a state store.
/// </summary>
internal interface IElementContext
{
    IElementContext   GetParentContext();
    IDocumentContext GetDocument();
    string   GetOwnerPassword();
    IEncryptionSettings GetEncryptionSettings();
    INodeCollection   GetNodes();
    IKeyValueStore GetState();
}
