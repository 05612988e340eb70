/// <summary>
/// Enumerable node container of INode2 that gets and sets a DocumentRoot, lists sections and
/// removes entries by string.
/// </summary>
internal interface IDocumentCollection :
    INode2,
    INodeContainer,
    IBoundedList,
    global::System.Collections.Generic.IEnumerable<INode2>,
    global::System.Collections.IEnumerable
{
    DocumentRoot GetRoot();

    void SetRoot(DocumentRoot p0);

    Section[] GetSections();

    void Remove(string p0);
}
