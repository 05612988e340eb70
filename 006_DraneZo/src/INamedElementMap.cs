/// <summary>
/// Combines item collection, style map, element and object node contracts with enumeration of name
/// and element pairs. It adds access to nodes, item list, named item, tokens, classes, owner and
/// document reference, plus cloning and snapshotting.
/// </summary>
internal interface INamedElementMap : IItemCollection2, IStyleMap, IDomElement, IObjectNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomElement>>, System.Collections.IEnumerable
{
    IDocumentNode GetNodes();
    IItemCollection2 GetItemList();
    INamedElementMap Clone4();
    INamedElementMap Snapshot();
    IDomElement GetNamedItem();
    IStyleMap GetTokens();
    IStyleMap GetClasses();
    IItemList3 GetOwner();
    IDocumentRef GetDocumentRef();
}
