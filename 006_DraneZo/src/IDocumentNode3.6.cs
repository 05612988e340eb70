/// <summary>
/// Gives a node's name, options, security, resources and state, and clones it.
/// </summary>
internal interface IDocumentNode3
{
    IDocumentNode3 Clone();

    IContentWriter GetOptions();

    string GetName();

    IEncryptionSettings GetSecurity();

    IAttributeMap4 GetResources();

    IDocumentState GetState();
}
