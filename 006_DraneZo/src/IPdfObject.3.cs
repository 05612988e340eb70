/*
 * Models a PDF object. Ten Is tests cover indirect, direct, string, array, dictionary, name,
 * boolean, number, null and stream, and value getters return views typed as various interfaces.
 * The object also offers stream access, state get, set and copy, a name, type and filter info, the
 * referenced object, a PdfObjectType and flags.
 */
using System.IO;

internal interface IPdfObject
{
    IParagraphState GetObjectState();

    void SetObjectState(IParagraphState state);

    Stream GetObjectStream();

    string GetObjectName();

    bool IsIndirect();

    bool IsDirect();

    bool IsString();

    bool IsArray();

    bool IsDictionary();

    bool IsName();

    bool IsBoolean();

    bool IsNumber();

    bool IsNull();

    bool IsStream();

    INamedNodeMap GetStringValue();

    IDocumentNode5 GetArrayValue();

    ITextLabel GetDictionaryValue();

    BorderStyle2 GetStreamValue();

    INodeList3 GetNumberValue();

    IAttributeHolder GetBooleanValue();

    IReferenceObject GetNameValue();

    IParagraphState GetStateCopy();

    INamedObject GetTypeInfo();

    INumericValue2 GetFilterInfo();

    IPdfObject GetReferencedObject();

    PdfObjectType GetObjectType();

    IElementWriter2 GetObjectFlags();

    string ToString();
}
