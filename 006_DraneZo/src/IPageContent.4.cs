/// <summary>
/// Box and group have setters; rotation and the lists have only getters here.
/// </summary>
internal interface IPageContent : FontProgram, IContentElement, IStyleContext2, IDocumentNode
{
    ILookup GetProperties();
    INumericValue GetRotation();
    INodeList GetContents();
    INodeList GetAnnotations();
    INodeList GetResources();
    PageBox GetBox();
    void SetBox(PageBox box);
    IContentGroup GetGroup();
    void SetGroup(IContentGroup group);
    MemberList GetMembers();
}
