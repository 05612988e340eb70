/// <summary>
/// Document node with a parent link, stream and text access, and Is checks for array, dictionary,
/// name, number, string, boolean, null, reference, stream and operator kinds, alongside a
/// PdfTokenType. Typed getters expose each facet of the node, GetReferenced returns another node,
/// and a modified flag can be read and set.
/// </summary>
internal interface IDocumentNode3 {
    ITreeNode2 GetParent();
    void SetParent(ITreeNode2 parent);
    System.IO.Stream GetStream();
    string GetText();
    bool IsArray();
    bool IsDictionary();
    bool IsName();
    bool IsNumber();
    bool IsString();
    bool IsBoolean();
    bool IsNull();
    bool IsReference();
    bool IsStream();
    bool IsOperator();
    IAttributeMap GetAttributes();
    IOptionSet GetOptionSet();
    INamedText GetNamedText();
    IPdfDictionary GetDictionary();
    IItemList2 GetItems();
    IValueHolder4 GetValueHolder();
    IToggleable3 GetToggle();
    ITreeNode2 GetNode();
    IMutableStore GetStore();
    INumericValue GetNumber();
    IDocumentNode3 GetReferenced();
    PdfTokenType GetTokenType();
    bool IsModified();
    void SetModified(bool modified);
    IStreamTransform2 GetTransform();
    string ToString();
}
