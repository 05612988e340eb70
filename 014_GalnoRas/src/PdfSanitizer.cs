/*
 * Post-processes a converted document by removing content according to flags in PdfLoadOptions:
 * annotations, embedded files, form fields, JavaScript and document properties. Process passes any
 * document that is not a PdfAttachmentExporter straight through. Otherwise it runs each removal
 * helper in turn, each gated by its own option, and returns the same object, changed in place.
 */
using DraneZo.Forms;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System;
using System.Collections.Generic;

/// <summary>
/// Post-processing for the PDF documents.
/// </summary>
internal sealed class PdfSanitizer : ConversionStep, IDocumentProcessor
{
    public IDocument Process(IDocument document, ConvertOptions options, System.Threading.CancellationToken cancellationToken = default)
    {
        // Non-PDF documents are returned untouched, so this step can sit in any pipeline.
        if (!(document is PdfAttachmentExporter))
        {
            return document;
        }

        // Options come from GetPageCount2 when it yields PdfLoadOptions. Otherwise a fresh
        // PdfLoadOptions is used, and the helpers act on its default flags.
        var loadOptions = document.GetPageCount2() as PdfLoadOptions ?? new PdfLoadOptions();
        
        HidePdfAnnotations((PdfAttachmentExporter)document, loadOptions);
        RemoveEmbeddedFiles((PdfAttachmentExporter)document, loadOptions);
        FlattenAllFields((PdfAttachmentExporter)document, loadOptions);
        RemoveJavascript((PdfAttachmentExporter)document, loadOptions);

        // A dynamic form is switched to standard regardless of the load options, as long as a form
        // exists.
        if (((PdfAttachmentExporter)document).GetDocument().Form != null && ((PdfAttachmentExporter)document).GetDocument().Form.Type == FormType.Dynamic)
        {
            ((PdfAttachmentExporter)document).GetDocument().Form.Type = FormType.Standard;
        }

        // Properties are cleared last, after all the content changes above.
        ClearDocumentProperties((PdfAttachmentExporter)document, loadOptions);

        return document;
    }

    private static void HidePdfAnnotations(PdfAttachmentExporter document, PdfLoadOptions loadOptions)
    {
        if (loadOptions.HidePdfAnnotations)
        {
            foreach (DraneZo.Page page in document.GetDocument().Pages)
            {
                // Deletes every annotation on each page.
                page.Annotations.Delete();
            }
        }
    }

    private static void RemoveEmbeddedFiles(PdfAttachmentExporter document, PdfLoadOptions loadOptions)
    {
        if (loadOptions.RemoveEmbeddedFiles)
        {
            document.GetDocument().EmbeddedFiles.Delete();
        }
    }

    private static void FlattenAllFields(PdfAttachmentExporter document, PdfLoadOptions loadOptions)
    {
        if (loadOptions.FlattenAllFields)
        {
            document.GetDocument().Form.Flatten();
        }
    }

    private static void RemoveJavascript(PdfAttachmentExporter document, PdfLoadOptions loadOptions)
    {
        if (loadOptions.RemoveJavascript)
        {
            var javaScriptCollection = document.GetDocument().JavaScript;
            foreach (string key in javaScriptCollection.Keys)
            {
                javaScriptCollection.Remove(key);
            }

            // Clearing OpenAction as well removes the action that runs when the document is
            // opened, in addition to the named scripts.
            document.GetDocument().OpenAction = null;
        }
    }

    private static void ClearDocumentProperties(PdfAttachmentExporter document, PdfLoadOptions loadOptions)
    {
        if (loadOptions.ClearCustomDocumentProperties)
        {
            // Custom and built-in properties are controlled separately, so either set can be kept
            // while the other is cleared.
            document.GetDocument().Info.ClearCustomData();
        }

        if (loadOptions.ClearBuiltInDocumentProperties)
        {
            document.GetDocument().Info.Keywords = null;
            document.GetDocument().Info.Author = null;
            document.GetDocument().Info.Creator = null;
            document.GetDocument().Info.Subject = null;
            document.GetDocument().Info.Title = null;
            document.GetDocument().Info.Producer = null;
            document.GetDocument().Info.Trapped = null;
            // Time-zone offsets are reset to zero, since these members are set to TimeSpan.Zero
            // rather than null.
            document.GetDocument().Info.ModTimeZone = TimeSpan.Zero;
            document.GetDocument().Info.CreationTimeZone = TimeSpan.Zero;
            // Two further Info entries, named through ResourceStrings, are removed as well.
            document.GetDocument().Info.Remove(ResourceStrings.GetString(1061120911));
            document.GetDocument().Info.Remove(ResourceStrings.GetString(1061120952));
        }
    }
}
