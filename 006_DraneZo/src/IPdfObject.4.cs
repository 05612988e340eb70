/// <summary>
/// Base contract for parsed PDF values. Is* predicates report kind and state, and Get* accessors
/// return typed views of the value. Resolve returns an IPdfObject, GetObjectType gives a
/// PdfTokenType, and the owning IContentElement can be read and set.
/// </summary>
internal interface IPdfObject
{
    IContentElement GetOwner();
    void SetOwner(IContentElement owner);
    System.IO.Stream GetStream();
    string GetText();
    bool IsIndirect();
    bool IsDictionary();
    bool IsModified();
    bool IsEmpty();
    bool IsString();
    bool IsValid();
    bool IsNull();
    bool IsArray();
    bool IsName();
    bool IsNumber();
    INamedValues GetDictionary();
    ITextNode GetArray();
    INamedValue2 GetString();
    ISymbolMap GetNumber();
    ArrayOperand GetReference();
    IPdfValueHolder GetValueHolder();
    IActivatable GetFilter();
    IContentElement GetParentNode();
    IStringValue GetNameObject();
    INumericValue2 GetNumericValue();
    IPdfObject Resolve();
    PdfTokenType GetObjectType();
    IStreamProcessor GetStreamProcessor();
    string ToString();
}
