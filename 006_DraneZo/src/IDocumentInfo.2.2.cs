/// <summary>
/// Read-only descriptor giving source, sealed state, name, owner, and the namespace, prefix and
/// local name.
/// </summary>
internal interface IDocumentInfo
{
    ito GetSource();
    bool IsSealed();
    string GetName();
    eby GetOwner();
    string GetNamespace();
    string GetPrefix();
    string GetLocalName();
}
