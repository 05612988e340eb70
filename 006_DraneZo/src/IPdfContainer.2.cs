/// <summary>
/// Tree-shaped container contract with a parent container, a list of child containers, a root
/// IPdfObject and content elements.
/// </summary>
internal interface IPdfContainer
{
    IPdfObject GetRootObject();
    IPdfContainer GetParentContainer();
    IContentElement GetNode();
    IDocumentModel2 GetChildren();
    System.Collections.Generic.List<IPdfContainer> GetChildContainers();
    IContentElement GetContentNode();
}
