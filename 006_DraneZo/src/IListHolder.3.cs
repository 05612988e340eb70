/// <summary>
/// Holds a list of document nodes tagged with a ColorSpaceKind2 value.
/// </summary>
internal interface IListHolder
{
    System.Collections.Generic.IList<IDocumentNode> GetItems();
    ColorSpaceKind2 GetKind();
}
