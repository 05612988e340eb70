/*
 * Common contract for items in a PDF object model: each item has a parent node, a name and a
 * stream, answers type tests such as IsNumber or IsStream, and offers As conversions to more
 * specific interfaces. It can also be cloned and report its PdfObjectType.
 */
using System.IO;

internal interface IDictionaryItem
{
    IDictionaryNode GetParent();
    void SetParent(IDictionaryNode parent);
    Stream GetStream();
    string GetName();
    bool IsNull();
    bool IsBoolean();
    bool IsNumber();
    bool IsString();
    bool IsName();
    bool IsArray();
    bool IsDictionary();
    bool IsStream();
    bool IsReference();
    bool IsIndirect();
    IKeyedSequence AsSequence();
    IDocumentNode AsNode();
    IDescriptor AsDescriptor();
    IAttributeTable AsAttributeTable();
    IBatchCollection AsBatch();
    IValueHolder3 AsValueHolder();
    IReferenceValue AsReference();
    IDictionaryNode AsDictionary();
    INamedItem AsNamedItem();
    INumericValue AsNumber();
    IDictionaryItem Clone();
    PdfObjectType GetObjectType();
    IStreamValue AsStreamValue();
    string ToString();
}
