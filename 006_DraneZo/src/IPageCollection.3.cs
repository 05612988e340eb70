/// <summary>
/// Supplies one INodeTree page, a list of pages, and a check for emptiness.
/// </summary>
internal interface IPageCollection {
    INodeTree GetPage();
    System.Collections.Generic.List<INodeTree> GetPages();
    bool IsEmpty();
}
