/*
 * Picks the template creator class that matches a document's type and passes it the document with
 * either a custom field array or a field bunch. Both methods map Words, Pdf, Cells and Slides to
 * the same four creator classes, so a new document type must be added to both switches.
 */
using Galnoras.Engine.Documents.TemplateCreators;
using Galnoras.Common;
using Galnoras.Engine.Documents;

/// <summary>
/// Creates template creators by document type
/// </summary>
internal static class TemplateCreatorFactory
{
    /// <summary>
    /// Gets a template creator by document
    /// </summary>
    public static ITemplateCreator CreateTemplateCreator(IDocument document, DocumentTemplateField[] customTemplateFields)
    {
        switch (document.Type)
        {
            case DocumentType.Words:
                return new WordsTemplateProcessor(document, customTemplateFields);
            case DocumentType.Pdf:
                return new PdfTemplateFieldSynchronizer(document, customTemplateFields);
            case DocumentType.Cells:
                return new TemplateFieldUpdater(document, customTemplateFields);
            case DocumentType.Slides:
                return new SlideTemplateProcessor(document, customTemplateFields);
            // Any other type, such as Undefined, yields null rather than throwing, so callers must
            // check the result before using it.
            default:
                return null;
        }
    }

    /// <summary>
    /// Gets a template creator by document
    /// </summary>
    public static ITemplateCreator CreateTemplateCreatorFromBunch(IDocument document, DocumentTemplateFieldBunch fieldBunch)
    {
        switch (document.Type)
        {
            case DocumentType.Words:
                return new WordsTemplateProcessor(document, fieldBunch);
            case DocumentType.Pdf:
                return new PdfTemplateFieldSynchronizer(document, fieldBunch);
            case DocumentType.Cells:
                return new TemplateFieldUpdater(document, fieldBunch);
            case DocumentType.Slides:
                return new SlideTemplateProcessor(document, fieldBunch);
            // Unmapped types return null here as well, the same as in the field-array method.
            default:
                return null;
        }
    }
}
