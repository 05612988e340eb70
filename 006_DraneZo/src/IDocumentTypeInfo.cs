/// <summary>
/// Exposes a document type's public and system identifiers and its entities.
/// </summary>
internal interface IDocumentTypeInfo
{
    string GetPublicId();
    string GetSystemId();
    AnimationUnit GetEntities();
}
