/// <summary>
/// Form state with paired getters and setters; many getters return PdfDictionary.
/// </summary>
internal interface IFormContext : IContentElement, IStyleContext2, IDocumentNode
{
    PdfDictionary GetFields();
    IStringSource GetName();
    void SetName(IStringSource name);
    ITreeWalker2 GetWalker();
    FormSettings GetSettings();
    void SetSettings(FormSettings settings);
    PdfDictionary GetDefaults();
    INodeList GetCalculationOrder();
    IStyleContext2 GetDefaultStyle();
    void SetDefaultStyle(IStyleContext2 style);
    PdfDictionary GetDefaultResources();
    IAttributeMap2 GetAttributes();
    IAttributeMap GetAttributeMap();
    PdfDictionary GetAppearance();
    IContentElement GetRoot();
    IAnnotationCollection GetAnnotations();
    void SetAnnotations(IAnnotationCollection annotations);
    XmpNameFactory GetNameFactory();
    void SetNameFactory(XmpNameFactory factory);
    FormFieldTable GetFieldTable();
    PdfDictionary GetXfa();
    /// <summary>
    /// Both Import overloads take a replace flag, one from a factory and one from raw bytes.
    /// </summary>
    void Import(XmpNameFactory factory, bool replace);
    void Import(byte[] data, bool replace);
    /// <summary>
    /// Supplies an object for callers to lock on around shared form access.
    /// </summary>
    object GetSyncRoot();
    void Flatten();
    void Register(string name, IStyleContext2 style);
    IAttributeMap2 CreateAttributes(bool inherit);
}
