/// <summary>
/// Node contract over aanj and IElementRef that gets first child, last child and next sibling as
/// zdw, each with a Has check, plus three muh accessors.
/// </summary>
interface IDocumentNodeVisitor : aanj, IElementRef
{
    int ReadIndex(int index, wzo target);

    void Visit(ftd target);

    zdw GetFirstChild();

    bool HasFirstChild();

    zdw GetLastChild();

    bool HasLastChild();

    zdw GetNextSibling();

    bool HasNextSibling();

    muh GetContents();

    muh GetStyles();

    muh GetResources();
}
