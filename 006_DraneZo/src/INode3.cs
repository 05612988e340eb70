/// <summary>
/// Broad node contract: root and parent links, a sibling, children as a collection and as a list, a
/// stream, a name, boolean state flags, and accessors for font, owner, layout, options, binding,
/// style and state objects.
/// </summary>
internal interface INode3
{
    IOutlineNode GetRootNode();

    void SetRootNode(IOutlineNode rootNode);

    System.IO.Stream OpenStream();

    string GetName();

    bool IsHidden();

    bool IsLocked();

    bool IsVisible();

    bool IsDirty();

    bool IsSealed();

    bool IsDefault();

    bool IsActive();

    bool IsExpanded();

    bool IsShared();

    bool IsValid();

    IKeyedCollection Reset();

    FontHandle3 GetFontHandle();

    INamedValue GetContext();

    INodeCollection GetChildNodes();

    IChildList GetChildList();

    Owner2 GetOwner();

    IToggle GetLayout();

    IOutlineNode GetParentNode();

    Options3 GetOptions();

    INumericValue3 GetBinding();

    INode3 GetSiblingNode();

    PdfToken GetStyle();

    bool IsModified();

    void SetIsDirty(bool value);

    IBlockWriter GetState();

    /// <summary>
    /// Redeclares object.ToString in the contract, so any implementing class already satisfies it
    /// through inheritance.
    /// </summary>
    string ToString();
}
