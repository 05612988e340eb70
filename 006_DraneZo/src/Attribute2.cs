/// <summary>
/// Declares a tree node that reports whether it is null, an array or an object, exposes its owner
/// and values, and reads, replaces and removes children.
/// </summary>
internal interface Attribute2 : IElementNode2, IDocumentNode, IDataSource
{
    Attribute2[] GetChildNodes();

    IElementList GetOwner4();

    cae[] GetValues();

    bool IsNull();

    bool IsArray();

    bool IsObject();

    Attribute2 GetFirstChild();

    Attribute2 GetLastChild();

    void ReplaceChild(IDocumentNode newNode, IDocumentNode oldNode);

    System.Collections.Generic.List<cae> GetChildren(IDocumentNode node);

    void RemoveChild(IDocumentNode node);
}
