/*
 * Object contract with content, stream and name access, ten bool kind checks from IsNumber to
 * IsIndirect, and typed getters for the container, text, item, attributes, items, holder, flags,
 * data, named object, number, parent, kind and copier.
 */
using System.IO;

internal interface PdfObject
{
    /// <summary>
    /// Content has both a getter and a setter, while GetData returns the same IContentNode type but
    /// has no setter.
    /// </summary>
    IContentNode GetContent();
    void SetContent(IContentNode p0);
    Stream GetStream();
    string GetName();
    bool IsNumber();
    bool IsString();
    bool IsName();
    bool IsArray();
    bool IsDictionary();
    bool IsStream();
    bool IsBoolean();
    bool IsNull();
    bool IsReference();
    bool IsIndirect();
    IContainerNode GetContainer();
    IMutableText GetText();
    ttt GetItem();
    IAttributeMap4 GetAttributes();
    IItemList GetItems();
    IObjectHolder GetHolder();
    IFlagHolder3 GetFlags();
    IContentNode GetData();
    INamedObject GetNamedObject();
    INumericValue GetNumber();
    /// <summary>
    /// GetParent returns the same interface type, so a caller can walk upward one object at a time.
    /// </summary>
    PdfObject GetParent();
    PdfObjectKind GetKind();
    IStreamCopier GetCopier();
    /// <summary>
    /// Every class already meets this member through object.ToString, so implementers need not
    /// override it.
    /// </summary>
    string ToString();
}
