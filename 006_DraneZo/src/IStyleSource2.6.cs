/// <summary>
/// Reports container, owner, base URI, name, prefix, local name and whether the source is sealed.
/// </summary>
internal interface IStyleSource2
{
    IStyleContainer GetContainer();
    bool IsSealed();
    string GetBaseUri();
    IStyleSheetOwner GetOwner();
    string GetName();
    string GetPrefix();
    string GetLocalName();
}
