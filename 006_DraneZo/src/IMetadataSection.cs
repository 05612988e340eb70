/// <summary>
/// COM-visible metadata section with readable and writable label, description, keywords, qha layout
/// and sealed flag, plus a read-only jeb sheet.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ElementKindAttribute(ApiLevel.Public)]
internal interface IMetadataSection
{
    string GetLabel();
    void SetLabel(string label);
    string GetDescription();
    void SetDescription(string description);
    string GetKeywords();
    void SetKeywords(string keywords);
    qha GetLayout();
    void SetLayout(qha layout);
    jeb GetSheet();
    bool IsSealed();
    void SetSealed(bool isSealed);
}
