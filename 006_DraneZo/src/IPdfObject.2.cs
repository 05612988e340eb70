/*
 * Describes a PDF object node that tracks a parent list node and reports its kind through Is
 * predicates such as IsDictionary, IsStream and IsNull. It offers typed accessors plus Clone and
 * owner and catalog lookups.
 */
using System.IO;

internal interface IPdfObject
{
    IListNode GetParent();

    void SetParent(IListNode parent);

    Stream GetStream();

    string GetText();

    bool IsDictionary();

    bool IsReference();

    bool IsArray();

    bool IsName();

    bool IsStream();

    bool IsNumber();

    bool IsString();

    bool IsBoolean();

    bool IsNull();

    bool IsIndirect();

    IPropertyCollection GetArray();

    IStringSegment GetDictionary();

    INamedNode GetReference();

    IAttributeMap3 GetStreamData();

    INodeList3 GetNumber();

    qej GetString();

    IToggleable GetBoolean();

    IListNode Clone();

    INamedNode2 GetNameTable();

    PdfIntegerValue GetValue();

    IPdfObject GetOwner();

    PdfObjectKind GetObjectId();

    IAsyncCopier GetCatalog();

    /// <summary>
    /// Any class satisfies this through object.ToString, so implementers need not write it.
    /// </summary>
    string ToString();
}
