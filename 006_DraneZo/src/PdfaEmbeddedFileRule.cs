/*
 * PDF/A rule for file attachments. It drops invalid attached files, processes embedded files only
 * when there are any, and accepts only compliant documents bound for the listed PDF/A-1 or PDF/A-2
 * formats.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;

internal sealed class PdfaEmbeddedFileRule : AnnotationElementBase
{
    protected override void ProcessAttachment(FileAttachmentAnnotation fa)
    {
        if (fa == null)
        {
            return;
        }

        var file = fa.File;
        // An invalid file spec is removed only when deletion is allowed: the annotation is
        // flattened and one key is dropped from the file dictionary.
        if (!ValidateFileSpec(file) && ShouldDeleteInvalid())
        {
            fa.Flatten();
            file.GetDictionary().RemoveKey(StringDecoder2.GetString(1581204485));
        }
    }

    protected override void SaveAnnotations(List<IChannelState> annotationsToSave)
    {
        if (SourceDocument.EmbeddedFiles.Count + annotationsToSave.Count != 0)
        {
            ProcessEmbeddedFiles(annotationsToSave);
        }
    }

    protected override bool IsCompliantFormat(Document document, PdfFormat? newFormat)
    {
        // A null target format matches none of the listed values, so it yields false.
        if (document.IsPdfaCompliant && (newFormat == PdfFormat.PDF_A_1A || newFormat == PdfFormat.PDF_A_1B || newFormat == PdfFormat.PDF_A_2A || newFormat == PdfFormat.PDF_A_2B || newFormat == PdfFormat.PDF_A_2U))
        {
            return true;
        }

        return false;
    }
}
