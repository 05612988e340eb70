/*
 * Describes a document node: a replaceable parent style, a stream, a name, a set of boolean state
 * queries, accessors for attributes, content, children, collection, range, runs, meta, owner
 * style, previous and index, cloning, a snapshot kind, a settable default flag and a descriptor.
 */
using System.IO;

internal interface IDocumentNode2
{
    IDrawingContext GetParentStyle();
    void SetParentStyle(IDrawingContext style);
    Stream GetStream();
    string GetName();
    bool IsHidden();
    bool IsLocked();
    bool IsReadOnly();
    bool IsDeleted();
    bool IsDirty();
    bool IsSelected();
    bool IsExpanded();
    bool IsFocused();
    bool IsChecked();
    bool IsRequired();
    IStyleSource2 GetAttributes();
    ContentObject GetContent();
    INamedValue GetChildren2();
    IObjectDictionary GetCollection();
    PdfArray GetRange();
    IValueHolder GetRuns();
    IToggleable3 GetMeta();
    IDrawingContext GetOwnerStyle();
    IKeyedValue GetPrevious();
    IntegerValue2 GetIndex();
    IDocumentNode2 Clone();
    ObjectKind GetSnapshot();
    bool IsDefault();
    void SetDefault(bool value);
    IValueAccess GetDescriptor();
    string ToString();
}
