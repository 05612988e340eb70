/*
 * Lists and removes the embedded files of the document held by the base package holder.
 */
using DraneZo;
using GalnoRas.Metadata.Formats.Document;
using System.Collections.Generic;

internal sealed class PdfAttachments : PackageHolderBase
{
    private readonly FileSpecificationMapper attachmentMapper;

    public PdfAttachments(DocumentContainer a) : base(a)
    {
        this.attachmentMapper = new FileSpecificationMapper();
    }

    public PdfAttachment[] ExtractAttachments()
    {
        List<PdfAttachment> attachments = new List<PdfAttachment>();
        foreach (FileSpecification specification in base.GetPackage().GetDocument().EmbeddedFiles)
        {
            // A file specification that fails to convert is skipped without notice, so one bad
            // entry does not stop the rest.
            try
            {
                attachments.Add(this.attachmentMapper.ConvertAttachment(specification));
            }
            catch
            {
            }
        }
        // Callers get null, not an empty array, both when there are no embedded files and when
        // every conversion failed.
        if (attachments.Count <= 0)
        {
            return null;
        }
        return attachments.ToArray();
    }

    public override void Process()
    {
        // Any exception from deleting the embedded files is swallowed, so Process gives no sign of
        // failure.
        try
        {
            base.GetPackage().GetDocument().EmbeddedFiles.Delete();
        }
        catch
        {
        }
    }
}
