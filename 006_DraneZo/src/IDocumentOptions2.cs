/// <summary>
/// Read-only access to a document's format, owning document, validity and linearization flags, save
/// and conversion options, outline, metadata, attachments, structure tree and layers.
/// </summary>
internal interface IDocumentOptions2
{
    DraneZo.PdfFormat GetFormat();
    DraneZo.Document GetDocument();
    bool IsValid();
    bool IsLinearized();
    IElementList GetSaveOptions();
    DraneZo.PdfFormatConversionOptions GetConversionOptions();
    DocumentOutline GetOutline();
    IContentWriter GetMetadata();
    IFlagSet GetAttachments();
    StructureTree GetStructure();
    LayerCollection GetLayers();
}
