/// <summary>
/// PDF object exposing the parts of a document catalog: pages, outlines, name trees, forms,
/// annotations, viewer preferences, structure, extensions and fonts, along with a counter, version,
/// revision and modification stamp.
/// </summary>
internal interface IDocumentModel : IScopeProvider2, PdfObject
{
    INumericValue GetCounter();
    BoundedItem GetCatalog();
    INodeList2 GetPages();
    IPropertyBag2 GetOutlines();
    IPropertyMap GetNames();
    IPropertyMap GetAcroForm();
    ISheetNode GetAnnotations();
    IPropertyMap GetViewerPrefs();
    ITimestamped GetModified();
    INumericValue GetVersion();
    INumericValue GetRevision();
    IPropertyMap GetStructure();
    IPropertyMap GetExtensions();
    ITextValue GetFonts();
}
