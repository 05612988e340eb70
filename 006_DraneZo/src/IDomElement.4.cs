/*
 * Describes an element node: its parent and appended children, a stream and a tag name, a set of
 * boolean state queries, and accessors for attributes, children, style, class list, dataset,
 * shadow root, owner, key, document, bounding rectangle and computed style, plus cloning.
 */
using System.IO;

internal interface IDomElement
{
    IActivatable GetParent();
    void AppendChild(IActivatable child);
    Stream GetStream();
    string GetTagName();
    bool IsHidden();
    bool IsDisabled();
    bool IsChecked();
    bool IsSelected();
    bool IsReadOnlyElement();
    bool IsRequired();
    bool IsMultiple();
    bool IsOpen();
    bool IsEditable();
    bool IsHighlighted();
    INamedItemCollection GetAttributes();
    IDocumentNode GetChildren();
    INamedItem GetStyle();
    IStyleMap GetClassList();
    IItemList3 GetOwnerDocument();
    IDatasetMap GetDataset();
    IHideable GetShadowRoot();
    IActivatable GetOwnerNode();
    IKeyedItem GetKey();
    IDocumentRef GetDocument();
    IDomElement Clone();
    IBoundingRect GetBoundingRect();
    IDocumentWriter2 GetComputedStyle();
    string ToString();
}
