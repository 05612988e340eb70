/// <summary>
/// Document model that is also a content stream, document object and node. It carries text-block
/// keys for itself, its parent, its target and its owner; the owner key is the only one with a
/// setter. It also gives a title, layout and info. Its many numeric-valued item accessors cover
/// first, next, previous and last, count, lookup by position, name or key, child, sibling, tree and
/// list. Three branch ranges, read-write state and options, two named-object collections and a
/// modified flag complete it.
/// </summary>
internal interface IDocumentModel : IContentStream2, IDocumentObject, INodeBase {
    ITextBlock GetKey();
    ITextBlock GetOwnerKey();
    void SetOwnerKey(ITextBlock key);
    string GetTitle();
    IDocumentNode GetLayout3();
    ITextBlock GetParentKey();
    INumericValue GetFirstItem();
    pri GetInfo();
    IPropertyCollection GetPropertyList();
    INumericValue GetNextItem();
    INumericValue GetPreviousItem();
    INumericValue GetLastItem();
    INumericValue GetItemCount();
    INumericValue GetItemAt();
    INumericValue GetItemByName();
    INumericValue GetItemByKey();
    INumericValue GetChildItem();
    INumericValue GetSiblingItem();
    INumericValue GetItemTree();
    INumericValue GetItemList();
    IBranchNode GetFirstRange();
    IBranchNode GetSecondRange();
    IBranchNode GetThirdRange();
    ncn GetState();
    void SetState(ncn state);
    INamedObjectCollection GetNamedObjects();
    ITextBlock GetTargetKey();
    INamedObjectCollection GetExtraObjects();
    aave GetOptions();
    void SetOptions(aave options);
    bool IsModified();
}
